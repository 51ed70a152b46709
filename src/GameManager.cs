/*
 * Runs one hunting scene as a singleton reached through instance. Start finds the player object,
 * caches the HUD and receipt-panel texts by child index and spawns animals; Update then handles
 * save and load keys, the money display, pause, inventory and a look-only raycast that offers
 * recognition of an aimed-at animal. A real shot goes through StrzalRozpoznanie(true), which
 * scales weapon damage by the body part hit and passes it to OdbierzHPZwierze. Odbieranie fills
 * the receipt panel and prices the reward in wynagrodzenie, which BtnZatwierdzOdbior later adds to
 * the account before removing the carcass. While odbieranieZwierza is true, Update keeps the game
 * paused and blocks Escape and the inventory key.
 */
using Wspomagacze;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can already read it from their own Start.
    /// </summary>
    public static GameManager instance;
    public KontrolerKamery kontrolerKamery;

    /// <summary>
    /// Found in Start on the same object as mojGraczGO; its domysknyStanKonta is the money shown
    /// and paid into.
    /// </summary>
    public Gracz mojGracz;

    public GraczGO mojGraczGO;

    /// <summary>
    /// Taken from this same GameObject in Start.
    /// </summary>
    public KontrolerGUI kontrolerGUI;

    #region CanvasGlowneStaty

    public GameObject canvasHUD;
    public GameObject canvasPauza;
    public GameObject canvasWyzwania;
    public GameObject canvasEkwipunek;

    /// <summary>
    /// Its children 1 to 3 must hold the name, level and money Text components, in that order.
    /// </summary>
    public GameObject statyGracza;
    #endregion

    /// <summary>
    /// Spawned where a shot lands and destroyed 5 seconds later.
    /// </summary>
    public GameObject dziuraPrefab;

    Text nazwaGraczaTxt, poziomGraczaTxt;
    public Text pieniadzeGraczaTxt;

    Ray promien;

    /// <summary>
    /// Hits of the last raycast, sorted nearest first.
    /// </summary>
    RaycastHit[] uderzenia;

    /// <summary>
    /// Tracks only the Escape pause menu; Pauza itself does not read or set it.
    /// </summary>
    bool pauza;
    /// <summary>
    /// Together with aktywnyEq keeps the challenges and inventory panels from being open at the
    /// same time.
    /// </summary>
    bool aktywnyWyzwanie;
    bool aktywnyEq;

    #region CanvasOdbioru
    /// <summary>
    /// True while the receipt panel is open; cleared only in BtnZatwierdzOdbior.
    /// </summary>
    public bool odbieranieZwierza;
    public GameObject CanvasOdbiory;

    Text nazwaTxt;
    Text plecTxt;
    Text klasaTxt;
    Text ocenaTxt;
    Text ocenaRzadkosciTxt;
    Text wagaTxt;
    Text regmapTxt;
    Text trafienieTxt;
    Text wynagrodzenieTxt;
    Text pdTxt;
    Text pBroniTxt;
    Image trafienieImg;
    Image odznakaImg;
    /// <summary>
    /// Set by Odbieranie and read by DodajPieniadzeDoPortfela, so a receipt must be filled before
    /// it is confirmed.
    /// </summary>
    int wynagrodzenie;

    /// <summary>
    /// Must be set before BtnZatwierdzOdbior runs, which clears it.
    /// </summary>
    public MenadzerZwierzecia ofiara;

    #endregion

    /// <summary>
    /// Shows the result of the last save or load.
    /// </summary>
    public Text zapisText;

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        // Needs a scene object named exactly "Gracz" that carries both GraczGO and Gracz.
        mojGraczGO = GameObject.Find("Gracz").GetComponent<GraczGO>();
        mojGracz = mojGraczGO.GetComponent<Gracz>();
        kontrolerGUI = GetComponent<KontrolerGUI>();
        // Reads domysknyStanKonta, which Gracz fills in its own Start; Update rewrites the money
        // text every frame, so the display catches up either way.
        UstawDaneGracza();
        UstawDaneCanvasOdbiory();
        SpawnZwierzat();
        SpawnGracza();
    }

    // Update is called once per frame
    void Update()
    {
        // F5 and F6 call the same handlers as the save and load buttons.
        if (Input.GetKeyDown(KeyCode.F5))
            BtnZapisz();
        if (Input.GetKeyDown(KeyCode.F6))
            BtnWczytaj();

        SprawdzajDaneGracza();
        // Escape is ignored while the receipt is open, so that panel cannot be left through the
        // pause menu.
        if (Input.GetKeyDown(KeyCode.Escape) && !odbieranieZwierza)
            OdpalPauze();

        // Look-only pass: aiming at an animal shows the interaction icon and E recognizes it, with
        // no shot fired.
        if (mojGraczGO.strzelanie.gotowyDoStrzalu)
            StrzalRozpoznanie(false);

        // Reapplied every frame so nothing can unpause the game while the receipt is open.
        if (odbieranieZwierza)
        {
            aktywnyEq = false;
            canvasEkwipunek.SetActive(false);
            Pauza(true);
        }
        // Runs after the look-only raycast, so the icon it may have just shown stays visible only
        // while scoped and ready to fire.
        if(!mojGracz.graczGO.strzelanie.isScoped || !mojGraczGO.strzelanie.gotowyDoStrzalu)
            kontrolerGUI.ikonkaInterakcji.gameObject.SetActive(false);

        if(Input.GetKeyDown(KeyCode.I) && !odbieranieZwierza && !mojGracz.graczGO.strzelanie.isScoped)
        {
            aktywnyEq = !aktywnyEq;
            mojGracz.graczGO.menadzerEkwipunku.AktywujEkwipunek(aktywnyEq);
        }
    }

    #region GUI

    void UstawDaneGracza()
    {
        // Child 0 is skipped; the indices must match the hierarchy or GetComponent returns null.
        nazwaGraczaTxt = statyGracza.transform.GetChild(1).gameObject.GetComponent<Text>();
        poziomGraczaTxt = statyGracza.transform.GetChild(2).gameObject.GetComponent<Text>();
        pieniadzeGraczaTxt = statyGracza.transform.GetChild(3).gameObject.GetComponent<Text>();
        nazwaGraczaTxt.text = "Gracz: ";
        poziomGraczaTxt.text = "Poziom: ";
        pieniadzeGraczaTxt.text = string.Format("Stan konta: {0} $", mojGracz.domysknyStanKonta);
    }

    void SprawdzajDaneGracza()
    {
        pieniadzeGraczaTxt.text = string.Format("Stan konta: {0} $", mojGracz.domysknyStanKonta);
    }

    void UstawDaneCanvasOdbiory()
    {
        // Children 1 to 11 are Text and child 14 is the badge Image; children 12 and 13 are not
        // read here.
        nazwaTxt = CanvasOdbiory.transform.GetChild(1).gameObject.GetComponent<Text>();
        plecTxt = CanvasOdbiory.transform.GetChild(2).gameObject.GetComponent<Text>();
        klasaTxt = CanvasOdbiory.transform.GetChild(3).gameObject.GetComponent<Text>();
        ocenaTxt = CanvasOdbiory.transform.GetChild(4).gameObject.GetComponent<Text>();
        ocenaRzadkosciTxt = CanvasOdbiory.transform.GetChild(5).gameObject.GetComponent<Text>();
        wagaTxt = CanvasOdbiory.transform.GetChild(6).gameObject.GetComponent<Text>();
        regmapTxt = CanvasOdbiory.transform.GetChild(7).gameObject.GetComponent<Text>();
        trafienieTxt = CanvasOdbiory.transform.GetChild(8).gameObject.GetComponent<Text>();
        wynagrodzenieTxt = CanvasOdbiory.transform.GetChild(9).gameObject.GetComponent<Text>();
        pdTxt = CanvasOdbiory.transform.GetChild(10).gameObject.GetComponent<Text>();
        pBroniTxt = CanvasOdbiory.transform.GetChild(11).gameObject.GetComponent<Text>();

        odznakaImg = CanvasOdbiory.transform.GetChild(14).gameObject.GetComponent<Image>();
    }

    /// <summary>
    /// Pausing disables camera, movement and shooting; resuming enables them again.
    /// </summary>
    public void Pauza(bool pauzowanie)
    {
        if (!pauzowanie)
        {
            kontrolerKamery.enabled = true;

            mojGraczGO.strzelanie.enabled = true;
            mojGraczGO.kontrolerRuchu.enabled = true;
            // Locked hides the pointer and keeps it centred for mouse-look; Confined leaves a
            // visible pointer inside the window for the UI.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else
        {
            kontrolerKamery.enabled = false;

            mojGraczGO.strzelanie.enabled = false;
            mojGraczGO.kontrolerRuchu.enabled = false;
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;
        }
    }
    void OdpalPauze()
    {
        // Resuming also hides the challenges and inventory panels and resets aktywnyEq, so the
        // game resumes with only the HUD showing.
        pauza = !pauza;
        if (!pauza)
        {
            Pauza(false);

            canvasPauza.SetActive(false);
            canvasHUD.SetActive(true);

            canvasWyzwania.SetActive(false);
            canvasEkwipunek.SetActive(false);
            aktywnyEq = false;
        }
        else
        {
            Pauza(true);

            canvasPauza.SetActive(true);
            canvasHUD.SetActive(false);
        }
    }

    public void BtnMapa()
    {

    }
    public void BtnRezerwaty()
    {

    }

    public void BtnEkwipunek()
    {
        // Closes the challenges panel first, so only one of the two panels is ever shown.
        if (aktywnyWyzwanie)
        {
            aktywnyWyzwanie = false;
            canvasWyzwania.SetActive(false);
        }
        aktywnyEq = !aktywnyEq;
        canvasEkwipunek.SetActive(aktywnyEq);
    }
    public void BtnWyzwania()
    {
        // Mirror of BtnEkwipunek: closes the inventory before toggling challenges.
        if (aktywnyEq)
        {
            aktywnyEq = false;
            canvasEkwipunek.SetActive(false);
        }
        aktywnyWyzwanie = !aktywnyWyzwanie;
        canvasWyzwania.SetActive(aktywnyWyzwanie);
    }

    public void BtnZapisz()
    {
        // Only the player name is stored; money and experience are not part of the save.
        ZapiszObj obj = new ZapiszObj()
        {
            nazwaGracza = mojGracz.nazwaGracza
        };
        ZapiszWczytaj.NadpiszDane("DaneGracza.txt", JsonUtility.ToJson(obj));
        zapisText.text = "Zapisano grę!";
    }
    public void BtnWczytaj()
    {
        string json = ZapiszWczytaj.WczytajDane("DaneGracza.txt");
        // A null result means there is no save file, and the player name stays as it is.
        if (json != null)
        {
            mojGracz.nazwaGracza = JsonUtility.FromJson<ZapiszObj>(json).nazwaGracza;
            nazwaGraczaTxt.text = "Gracz: " + mojGracz.nazwaGracza;
            zapisText.text = "Wczytano grę!";
        }
        else
        {
            zapisText.text = "Brak zapisu!";
        }
    }
    public void BtnDoMenu()
    {
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }
    public void BtnDoPulpitu()
    {
        // Application.Quit has no effect in the Unity editor.
        Application.Quit();
    }

    void DodajPieniadzeDoPortfela()
    {
        // The reward priced and shown by Odbieranie.
        mojGracz.domysknyStanKonta += wynagrodzenie;
    }
    #endregion

    #region UkladRaycasta
    /// <summary>
    /// With aktywacjaStrzalu false it only probes for an animal under the crosshair; with true it
    /// fires. The ray starts at the camera and reaches 600 units. RaycastAll returns hits in no set
    /// order, so they are sorted by distance to handle the nearest surface first.
    /// </summary>
    public void StrzalRozpoznanie(bool aktywacjaStrzalu = true)
    {
        promien = new Ray(mojGraczGO.kameraGracz.transform.position, mojGraczGO.kameraGracz.transform.forward);
        uderzenia = Physics.RaycastAll(promien, 600).OrderBy(e => e.distance).ToArray();

        Vector3 pozycja = Vector3.zero;
        Quaternion rotacja = Quaternion.identity;
        foreach (RaycastHit hit in uderzenia)
        {

            #region wykrywanieZwierza
            // An animal is recognized by its root object's name equalling a species name, so a
            // spawned clone must be renamed to match. Distinct keeps a species listed twice from
            // being damaged twice by one hit.
            foreach (Zwierzeta.Gatunek gatunek in Zwierzeta.listaGatunkow.Distinct())
            {
                // Colliders belonging to the player's own hierarchy are skipped.
                if(hit.transform.root != mojGraczGO.transform)
                {
                    if(hit.transform.root.name != gatunek.ToString())
                    {
                        // The hole goes where the ray meets its first surface.
                        pozycja = hit.point + new Vector3(0, 0, -0.01f);
                        // LookRotation of the inverted normal turns the hole prefab to face into
                        // the surface.
                        rotacja = Quaternion.LookRotation(-hit.normal); //dziurka zgodna z normalna otoczenia
                    }
                    if (hit.transform.root.name == gatunek.ToString())
                    {
                        // Probing returns early, so no hole is spawned and no ammunition is spent.
                        if (!aktywacjaStrzalu)
                        {
                            kontrolerGUI.ikonkaInterakcji.gameObject.SetActive(true);
                            StartCoroutine(kontrolerGUI.PokazIkonkeInterakcji());
                            if (Input.GetKeyDown(KeyCode.E))    //INTERAKCJA
                            {
                                kontrolerGUI.RozpoznajZwierze(hit.transform.root.gameObject.GetComponent<MenadzerZwierzecia>());
                            }
                            return;
                        }
                        else
                        {
                            // Random.Range with floats includes both ends, so base damage varies
                            // by up to 2 either way: weapon damage 50 and a roll of -1.5 give
                            // 51.5.
                            float obrazenia = mojGraczGO.menadzerEkwipunku.aktywnaBron.damage - Random.Range(-2f, 2f);
                            MenadzerZwierzecia trafioneZwierze = hit.transform.root.gameObject.GetComponent<MenadzerZwierzecia>();

                            // The tag of the collider actually hit, not of the root, picks the
                            // multiplier; PNogi and TNogi share a range, and any other tag keeps
                            // the base damage. Example: 51.5 on "Glowa" with a roll of 1.2 gives
                            // 61.8.
                            switch (hit.transform.tag)  //pozycje trafienia
                            {
                                case "Glowa":
                                    obrazenia *= Random.Range(1.1f, 1.5f);
                                    break;
                                case "Pluca":
                                    obrazenia *= Random.Range(0.66f, 0.86f);
                                    break;
                                case "Tulow":
                                    obrazenia *= Random.Range(0.44f, 0.66f);
                                    break;
                                case "PNogi":
                                    obrazenia *= Random.Range(0.14f, 0.43f);
                                    break;
                                case "TNogi":
                                    obrazenia *= Random.Range(0.14f, 0.43f);
                                    break;
                                case "Ogon":
                                    obrazenia *= Random.Range(0.09f, 0.19f);
                                    break;
                                default:
                                    break;
                            }

                            // An animal already at zero health takes no further hits.
                            if (trafioneZwierze.domyslneZycie > 0)
                            {
                                OdbierzHPZwierze(trafioneZwierze, obrazenia, hit.transform.tag);
                            }
                        }
                    }
                }
                #endregion
            }
            // The first surface met, other than the player, stops the shot: nothing behind it is
            // hit, and one animal takes one hit.
            if (hit.transform.root != mojGraczGO.transform)
                break;
        }

        GameObject dziura = null;
        // Only a shot spawns a hole, spends one round and restarts the fire cooldown from
        // szybkoscStrzelania.
        if (aktywacjaStrzalu)
        {
            dziura = Instantiate(dziuraPrefab, pozycja, rotacja);
            mojGraczGO.menadzerEkwipunku.aktywnaBron.magazynek--;
            mojGraczGO.strzelanie.cooldown = mojGraczGO.menadzerEkwipunku.aktywnaBron.szybkoscStrzelania;
        }
        Destroy(dziura, 5);
    }
    #endregion

    #region Spawnow
    void SpawnGracza()
    {

    }
    void SpawnZwierzat()
    {
        // Five draws of a random species with a prefab, Lis_Rudy to Jelen; the upper bound of Range
        // is exclusive for ints.
        for (int i = 0; i < 5; i++)
        {
            // Each draw spawns its own animal, so the same species can appear more than once.
            int zwierze = Random.Range(0, (int)Zwierzeta.Gatunek.Jelen + 1);
            new Zwierzeta((Zwierzeta.Gatunek)zwierze);
            // GameObject.Find returns at most one object per name, so each Won draw removes at
            // most one "Jelen" and one "Jelen(Clone)".
            if (zwierze == (int)Zwierzeta.Gatunek.Won)
            {
                Destroy(GameObject.Find("Jelen"));
                Destroy(GameObject.Find("Jelen(Clone)"));
            }
        }
    }
    #endregion

    /// <summary>
    /// Subtracts damage and, on reaching zero, clamps health there and kills the animal once. The
    /// ragdoll push is fire rate times damage times 0.1 along the view direction: 2 × 50 × 0.1
    /// gives 10. The hit tag is kept in trafienia for the receipt.
    /// </summary>
    public void OdbierzHPZwierze(MenadzerZwierzecia zwierze, float damage, string trafienie)
    {
        zwierze.domyslneZycie -= damage;
        if (zwierze.domyslneZycie <= 0)
        {
            zwierze.domyslneZycie = 0;
            float sila = mojGraczGO.menadzerEkwipunku.aktywnaBron.szybkoscStrzelania * mojGraczGO.menadzerEkwipunku.aktywnaBron.damage * 0.1f;
            zwierze.hitbox.Smierc(true, mojGraczGO.kameraGracz.transform.forward, sila);
            zwierze.trafienia = trafienie;

            // After death hitbox.ragdoll is null for the rest of the animal's life.
            zwierze.hitbox.ragdoll.Clear();
            zwierze.hitbox.ragdoll = null;
        }
    }
    public void Odbieranie(MenadzerZwierzecia zwierze, string trafienie)
    {
        // These stay empty when the tag or the class is not one of those listed.
        string klasaZwierza = "";
        string trafienieZwierza = "";
        string regMap = "";
        if (trafienie == "Glowa")    //pozycje trafienia
            trafienieZwierza = "Głowa";
        if (trafienie == "Pluca")
            trafienieZwierza = "Płuca";
        if (trafienie == "Tulow")
            trafienieZwierza = "Narządy wewnętrzne";
        // "Untagged" is Unity's default tag, so a hit on an untagged collider is reported as skin.
        if (trafienie == "Untagged")
            trafienieZwierza = "Skóra";
        if (trafienie == "TNogi")
            trafienieZwierza = "Tylnia Kończyna";
        if (trafienie == "PNogi")
            trafienieZwierza = "Przednia Kończyna";
        if (trafienie == "Ogon")
            trafienieZwierza = "Ogon";
        switch (zwierze.zwierze.klasa)  //klasa zwierza
        {
            case Zwierzeta.Klasa.zwierzyna_gruba:
                klasaZwierza = "Zwierzyna Gruba";
                break;
            case Zwierzeta.Klasa.zwierzyna_drobna:
                klasaZwierza = "Zwierzyna Drobna";
                break;
        }
        nazwaTxt.text = "Nazwa: " + zwierze.zwierze.przyjaznaNazwa;
        plecTxt.text = "Płeć: " + zwierze.zwierze.plec;
        klasaTxt.text = "Klasa: " + klasaZwierza;
        ocenaTxt.text = string.Format("Ocena: {0}", zwierze.zwierze.ocenaTrofeum);
        // The rarity string drives both the badge sprite and the rarity text.
        string rzadkosc = KontrolerWyliczen.WyliczRzadkoscTrofeum(zwierze.zwierze.ocenaTrofeum, zwierze.zwierze.gatunek, zwierze);
        odznakaImg.sprite = KontrolerWyliczen.NadajOdznake(rzadkosc);
        ocenaRzadkosciTxt.text = "Unikalkość: " + rzadkosc;
        wagaTxt.text = string.Format("Waga: {0}", zwierze.zwierze.masa);

        // The active scene name is shown as the reserve.
        regMap = SceneManager.GetActiveScene().name;    //nazwa rezerwatu
        regmapTxt.text = "Rezerwat: " + regMap;

        trafienieTxt.text = "Trafienie w: " + trafienieZwierza;
        // Stored rather than paid here; the money moves only when BtnZatwierdzOdbior runs.
        wynagrodzenie = KontrolerWyliczen.WycenZwierze(zwierze, zwierze.zwierze.ocenaTrofeum);
        wynagrodzenieTxt.text = string.Format("Wynagrodzenie: {0}$", wynagrodzenie);
    }
    public void BtnZatwierdzOdbior()
    {
        // Looks the animal up again by its name, Ofiara_<id>, which no other object shares.
        GameObject padlina = GameObject.Find(ofiara.name);
        // Clearing trafienia before Destroy drops the recorded hit along with the carcass.
        padlina.GetComponent<MenadzerZwierzecia>().trafienia = null;
        DodajPieniadzeDoPortfela(); //zwiekszanie stanu konta gracza
        Destroy(padlina); //usuwanie zwierza
        ofiara = null;
        padlina = null;
        CanvasOdbiory.SetActive(false);
        // Unpauses before clearing the flag; both happen in the same call, so Update cannot
        // re-pause in between.
        Pauza(false);
        odbieranieZwierza = false;
    }
}
