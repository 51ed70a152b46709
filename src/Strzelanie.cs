using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Handles firing, scoping and reloading of the active gun, and using the call when no gun is out.
/// </summary>
public class Strzelanie : MonoBehaviour
{
    MenadzerEkwipunku me;
    MenadzerDzwiekowGracza md;

    Animator animatorBron;
    GameManager gameManager;
    Camera kamera;

    public Camera kameraScope;

    /// <summary>
    /// Seconds left until the next shot; counts down only while a gun is out and no reload runs.
    /// </summary>
    public float cooldown;

    private float scopedFOV = 50;
    private float normalneFOV;

    public bool przedladowanie;
    [HideInInspector]
    public bool isScoped;

    public bool gotowyDoStrzalu;
    Coroutine celowanie;

    void Awake()
    {
        me = GetComponent<MenadzerEkwipunku>();
        gameManager = GameObject.Find("_Skrypty").GetComponent<GameManager>();
        md = transform.Find("Audio").GetComponent<MenadzerDzwiekowGracza>();
    }


    void Start()
    {
        animatorBron = transform.Find("TrzymaczKamery/Kamera/TrzymaczBroni").GetComponent<Animator>();
        kamera = transform.Find("TrzymaczKamery/Kamera").GetComponent<Camera>();

        normalneFOV = kamera.fieldOfView;
    }

    void Update()
    {
        if (me.aktywnaBron != null)
        {
            // During a reload no input is read and the cooldown does not tick.
            if (przedladowanie)
            {
                return;
            }

            if (cooldown > 0)
            {
                cooldown -= Time.deltaTime;
            }

            Rozdzielnia();
        }
        else if (me.aktywnyWabik != null)
        {
            Rozdzielnia();
        }
    }
    private void Rozdzielnia()
    {
        //Sprawdza czy odpowiedni wabik jest aktywny, żeby móc go wykorzystać :D 
        if (me.aktywnyWabik == null)
        {
            // GetButton (held), not GetButtonDown, so holding fire keeps calling Strzal; the
            // cooldown is what spaces the shots.
            if (gotowyDoStrzalu && Input.GetButton("Fire1"))
            {
                Strzal();
            }

            if (Input.GetButtonDown("Fire2"))
            {
                isScoped = !isScoped; //analogiczne do: c = !c (odwracamy)
                me.celuje = isScoped; //jako że mamy zmianę w isScoped gracz przestaje biec podczas celowania

                //Animacja
                animatorBron.SetBool("Scoped", isScoped);

                if (isScoped)
                {
                    celowanie = StartCoroutine(OnScoped());
                } else 
                {
                    //Powrócenie do normalnego FOV
                    kamera.fieldOfView = normalneFOV;

                    // Unscoping blocks firing again and drops a zoom still pending; shooting is only
                    // possible after scoping in.
                    StopCoroutine(celowanie);
                    gotowyDoStrzalu = false;
                }
            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                StartCoroutine(Przeladuj());
            }
        } else
        {
            //Jeżeli wabik jest aktywny to odblokoana zostaje możliwość uzywania go
            if (me.aktywnaBron == null && me.aktywnyWabik != null && Input.GetButtonDown("Fire1"))
            {
                //Wabienie zwierząt
                Przywab();
            }
        }
    }

    /// <summary>
    /// Zoom and the ability to fire come 0.5 s after scoping in, letting the scope animation play
    /// first.
    /// </summary>
    IEnumerator OnScoped()
    {
        yield return new WaitForSeconds(0.5f);

        gotowyDoStrzalu = true;
        

        kamera.fieldOfView = scopedFOV;
    }

    void Strzal()
    {
        // Strzal spends no ammo and sets no cooldown itself.
        if(cooldown > 0)
        {
            return;
        }

        if(me.aktywnaBron.magazynek <= 0)
        {
            return;
        } 

        //Instancja dzwięku
        md.DzwiekStrzalu();

        //Tworzymy sobie prefab błysku
        Transform flash = Instantiate(GraczGO.muzzleFlashPrefab, gameManager.mojGraczGO.wystrzalPoz, false).transform;
        //Ustawienie błysku do miejsca wystrzału
        flash.position = gameManager.mojGraczGO.wystrzalPoz.position;
        flash.rotation = gameManager.mojGraczGO.wystrzalPoz.rotation;

        //Tworzymy sobie prefab pocisku
        Transform pocisk = Instantiate(GraczGO.lecacyPociskPrefab, gameManager.mojGraczGO.wystrzalPoz, false).transform;
        //Ustawienie miejsza wystrzału przy namierzeniu na cel
        pocisk.position = gameManager.mojGraczGO.wystrzalPoz.position;
        pocisk.rotation = gameManager.mojGraczGO.wystrzalPoz.rotation;

        gameManager.StrzalRozpoznanie(true);
    }

    IEnumerator Przeladuj()
    {
        // Reload only runs with a non-full magazine and some spare ammo; otherwise the flag is
        // never set.
        if(me.aktywnaBron.magazynek < me.aktywnaBron.fullMagazynek && me.aktywnaBron.nabojeZapasowe != 0)
        {
            przedladowanie = true;

            //Uruchomienie przeładowania broni
            MenadzerDzwiekowGracza.instancja.DzwiekPrzeladowania();
            //Wyczekanie jako czas potrzebny na przeładowanie broni
            yield return new WaitForSeconds(me.aktywnaBron.czasPrzeladowania); //Wyczekajmy jako czas przeładowania

            //Ile potrzeba nam brakuje na pełen magazynek
            int ileBrakuje = me.aktywnaBron.fullMagazynek - me.aktywnaBron.magazynek;
           
            // Example: magazine 2 of 5 needs 3; with 10 spare it becomes 5 and 7 spare, with 1
            // spare it becomes 3 and 0 spare.
            if(me.aktywnaBron.nabojeZapasowe >= ileBrakuje)
            {
                me.aktywnaBron.nabojeZapasowe -= ileBrakuje;
                me.aktywnaBron.magazynek += ileBrakuje;
            } else
            {
                me.aktywnaBron.magazynek += me.aktywnaBron.nabojeZapasowe;
                me.aktywnaBron.nabojeZapasowe = 0;
            }

            przedladowanie = false;
        }
    }

    void Przywab()
    {
        foreach (MenadzerZwierzecia zwierze in FindObjectsOfType<MenadzerZwierzecia>())
        {
            if (zwierze.domyslneZycie > 0 && Vector3.Distance(zwierze.transform.position, transform.position) <= me.aktywnyWabik.zasieg)
            {
                zwierze.GetComponent<NavMeshAgent>().SetDestination(transform.position);
            }
        }
    }
}
