/*
 * Manages what the player holds: key 1 equips the main rifle, key 2 the sidearm and key 3 the
 * first lure. Each switch toggles the matching child object under the weapon or equipment holder
 * by the item's name. Start fills the loadout from the static weapon and lure tables. Every frame,
 * Update pushes the active weapon to the HUD and points the player's muzzle transform at it.
 * AktywujEkwipunek pauses the game and shows the inventory canvas, or does the reverse.
 */
using UnityEngine;

public class MenadzerEkwipunku : MonoBehaviour
{
    //prywatne obiekty
    Gracz gracz;

    //publiczne
    public Bron aktywnaBron;
    public Bron glownaBron;
    public Bron dodatkowaBron;
    public Wabik aktywnyWabik;
    public Wabik pierwszyWabik;

    GameObject TrzymaczBroni;
    GameObject TrzymaczWabikow;

    public bool celuje;

    private Animator animator;
    KontrolerGUI kontrolerGUI;
 
    void Start()
    {
        gracz = GetComponent<Gracz>();
        kontrolerGUI = GameObject.Find("_Skrypty").GetComponent<KontrolerGUI>();

        // These are fixed scene paths, and the holder children must be named exactly like each
        // item's nazwa, because every toggle below looks them up by that name.
        TrzymaczBroni = GameObject.Find("TrzymaczKamery/Kamera/TrzymaczBroni/");
        TrzymaczWabikow = GameObject.Find("TrzymaczKamery/Kamera/TrzymaczSprzetu/");
        animator = TrzymaczBroni.GetComponent<Animator>();

        // The loadout is fixed here to M300, Colt_SAA_HP and the pisk lure; these keys must exist
        // in the static tables or the lookups throw.
        glownaBron = Bron.dostepneBronie[DostepnaBron.M300];
        dodatkowaBron = Bron.dostepneBronie[DostepnaBron.Colt_SAA_HP];
        pierwszyWabik = Wabik.dostepneWabiki[DostepnyWabik.pisk];
    }

    
    // VOID UPDATE
    void Update()
    {
        if (aktywnaBron == null)
        {
            kontrolerGUI.hud.SetActive(false);
        } else
        {
            kontrolerGUI.UstawWidokAmmo(aktywnaBron);
            // Expects a child named Wystrzal under the active weapon's object; that transform is
            // the spawn point the shooting code uses for the flash and bullet.
            gracz.graczGO.wystrzalPoz = TrzymaczBroni.transform.Find(aktywnaBron.nazwa ?? "").transform.Find("Wystrzal");
        }

        // Switching is ignored while aiming or reloading. After any lure is put away, aktywnyWabik
        // is null, so keys 1 and 2 switch only when that weapon is not already drawn.
        if (Input.GetKeyDown(KeyCode.Alpha1) && !celuje && !gracz.graczGO.strzelanie.przedladowanie)
        {
            //Sprawdza czy aktywny jest wabik, jeśli tak to go chowa w przeciwnym wypadku zostawia
            if (aktywnyWabik != null)
            {
                TrzymaczWabikow.transform.Find(aktywnyWabik.nazwa).gameObject.SetActive(false);
                aktywnyWabik = null;
            }

            //jeśli gotowa broń NIE JEST RÓWNA GLOWNEJ I aktywny wabik jest NULLEM aka nieuzywany
            if(aktywnaBron != glownaBron && aktywnyWabik == null)
            {
                aktywnaBron = glownaBron;

                //Deaktywacja dodatkowej broni
                TrzymaczBroni.transform.Find(dodatkowaBron.nazwa).gameObject.SetActive(false);

                //Aktywacja jak i dane broni
                TrzymaczBroni.transform.Find(aktywnaBron.nazwa).gameObject.SetActive(true);
                
                //Ustawianie matryx w animacji
                animator.SetBool("Sztucer_Pistol", false);

            } else
            {
                return;
            }
        }else if (Input.GetKeyDown(KeyCode.Alpha2) && !celuje && !gracz.graczGO.strzelanie.przedladowanie)
        {
            //Sprawdza czy aktywny jest wabik, jeśli tak to go chowa w przeciwnym wypadku zostawia
            if (aktywnyWabik != null)
            {
                TrzymaczWabikow.transform.Find(aktywnyWabik.nazwa).gameObject.SetActive(false);

                aktywnyWabik = null;
            }

            //jeśli gotowa broń NIE JEST RÓWNA DODATKOWEJ I aktywny wabik jest NULLEM aka nieuzywany
            if (aktywnaBron != dodatkowaBron && aktywnyWabik == null)
            {
                aktywnaBron = dodatkowaBron;

                TrzymaczBroni.transform.Find(glownaBron.nazwa).gameObject.SetActive(false);

                TrzymaczBroni.transform.Find(aktywnaBron.nazwa).gameObject.SetActive(true);

                animator.SetBool("Sztucer_Pistol", true);

            } else return;

        }else if (Input.GetKeyDown(KeyCode.Alpha3) && !celuje && !gracz.graczGO.strzelanie.przedladowanie)
        {
            // Key 3 holsters the weapon first, so after it no weapon object stays shown next to
            // the lure.
            if(aktywnaBron != null)
            {
                TrzymaczBroni.transform.Find(aktywnaBron.nazwa).gameObject.SetActive(false);

                aktywnaBron = null;
            }

            // Pressing 3 again with the lure already out changes nothing, since aktywnyWabik
            // already equals pierwszyWabik.
            if(aktywnaBron == null && aktywnyWabik != pierwszyWabik)
            {
                aktywnyWabik = pierwszyWabik;

                TrzymaczWabikow.transform.Find(aktywnyWabik.nazwa).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// True pauses the game and shows the inventory canvas; false unpauses and hides it.
    /// GameManager.instance must exist.
    /// </summary>
    public void AktywujEkwipunek(bool aktywnyEkwipunek)
    {
        if(aktywnyEkwipunek)
        {
            GameManager.instance.Pauza(true);

            GameManager.instance.canvasEkwipunek.SetActive(true);
        } else
        {
            GameManager.instance.Pauza(false);

            GameManager.instance.canvasEkwipunek.SetActive(false);
        }
    }
}
