/*
 * One shop entry, bound to a weapon enum chosen in the inspector. Start caches four child UI
 * elements, looks up the weapon in Bron.dostepneBronie and fills its icon, name, class and price.
 * PokazSzczegoly writes that weapon's stats, a fixed species list and a description into the
 * shop's shared info panel. KupPrzedmiot deducts the price from the player's balance when the
 * balance covers it. All entries write into the same info panel, so the last one clicked decides
 * what it shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class SklepPrzedmiot : MonoBehaviour
{
    Sklep sklep;
    /// <summary>
    /// Must be a key of Bron.dostepneBronie, or the lookup in Start throws.
    /// </summary>
    [SerializeField]
    DostepnaBron bron;

    [SerializeField]
    Sprite ikonkaPrzedmiotu;

    Bron przedmiot;
    Image ikonka;
    Text nazwaTxt;
    Text klasaTxt;
    Text cenaTxt;

    void Start()
    {
        // Finds the Sklep on the object named _Skrypty; PokazSzczegoly reads its infoPanel, so
        // that panel must be assigned there.
        sklep = GameObject.Find("_Skrypty").GetComponent<Sklep>();
        // Children 0 to 3 must be the icon image and the name, class and price texts, in that
        // order.
        ikonka = transform.GetChild(0).GetComponent<Image>();
        nazwaTxt = transform.GetChild(1).GetComponent<Text>();
        klasaTxt = transform.GetChild(2).GetComponent<Text>();
        cenaTxt = transform.GetChild(3).GetComponent<Text>();

        przedmiot = Bron.dostepneBronie[bron];

        UzupelnijDane();
    }

    void UzupelnijDane()
    {
        ikonka.sprite = ikonkaPrzedmiotu;
        nazwaTxt.text = przedmiot.przyjaznaNazwa;
        // The class line shows the weapon type enum name exactly as declared.
        klasaTxt.text = przedmiot.typBroni.ToString();
        cenaTxt.text = przedmiot.cena.ToString();
    }

    /// <summary>
    /// Set to the shown weapon's nazwa whenever details are displayed; for a weapon without a
    /// matching case it keeps its earlier value, empty at first.
    /// </summary>
    string doKupienia = "";
    public void PokazSzczegoly()
    {
        Transform infoPanel = sklep.infoPanel;
        // Info panel children 1 to 5 are, in order, species, reload time, fire rate, magazine size
        // and description; child 0 is not touched here.
        Text zwierzetaTxt = infoPanel.GetChild(1).GetComponent<Text>();
        Text czasPrzTxt = infoPanel.GetChild(2).GetComponent<Text>();
        Text szybkStrzTxt = infoPanel.GetChild(3).GetComponent<Text>();
        Text pojemnoscMagTxt = infoPanel.GetChild(4).GetComponent<Text>();
        Text opisTxt = infoPanel.GetChild(5).GetComponent<Text>();
        
        // Each case fills the same stat lines from the weapon data and differs only in the species
        // list and description; an enum value without a case leaves the previous entry's text in
        // the panel.
        switch (bron)
        {
            case DostepnaBron.CZ_600:
                doKupienia = przedmiot.nazwa;

                zwierzetaTxt.text = "Lis, Sarna, Jeleń, Dzik";
                szybkStrzTxt.text = "Szybkostrzelność: " + przedmiot.szybkoscStrzelania.ToString();
                // Reload time uses the float's default ToString, which follows the current
                // culture, so 1.5 reads as 1.5s or 1,5s.
                czasPrzTxt.text = "Czas przeładowania: " + przedmiot.czasPrzeladowania.ToString() + "s";
                // For example, a fullMagazynek of 5 is shown as "Pojemność magazynka: 5 szt.
                // amunicji".
                pojemnoscMagTxt.text = "Pojemność magazynka: " + przedmiot.fullMagazynek.ToString() + " szt. amunicji";

                opisTxt.text = "CZ 600, jest to podstawowe wyposażenie, bez ktorego żadn myśliwy nie powinien wychozić z domu.";
                break;
            case DostepnaBron.CZ_600_LUX:
                doKupienia = przedmiot.nazwa;

                zwierzetaTxt.text = "Lis, Sarna, Jeleń, Dzik";
                szybkStrzTxt.text = "Szybkostrzelność: " + przedmiot.szybkoscStrzelania.ToString();
                czasPrzTxt.text = "Czas przeładowania: " + przedmiot.czasPrzeladowania.ToString() + "s";
                pojemnoscMagTxt.text = "Pojemność magazynka: " + przedmiot.fullMagazynek.ToString() + " szt. amunicji";

                opisTxt.text = "Sztucer CZ 600 to podstawowy w wersji Lux, jego budowa oraz styl zachwycają a jego parametry pozwalają na swobodne polowani na mniejsze zwierzęta. IDealny dla początkującgo myśliwego!";
                break;
            case DostepnaBron.M300:
                doKupienia = przedmiot.nazwa;

                zwierzetaTxt.text = "Lis, Sarna, Jeleń, Dzik";
                szybkStrzTxt.text = "Szybkostrzelność: " + przedmiot.szybkoscStrzelania.ToString();
                czasPrzTxt.text = "Czas przeładowania: " + przedmiot.czasPrzeladowania.ToString() + "s";
                pojemnoscMagTxt.text = "Pojemność magazynka: " + przedmiot.fullMagazynek.ToString() + " szt. amunicji";

                opisTxt.text = "M300 jest to sztucer, przystosowany do polowań na średnie jak i wieksze gatunki zwirząt. Idalnie sprawdzi si w każdych warunkach.";
                break;
            case DostepnaBron.Colt_1911:
                doKupienia = przedmiot.nazwa;

                zwierzetaTxt.text = "Lis, Sarna, Jeleń";
                szybkStrzTxt.text = "Szybkostrzelność: " + przedmiot.szybkoscStrzelania.ToString();
                czasPrzTxt.text = "Czas przeładowania: " + przedmiot.czasPrzeladowania.ToString() + "s";
                pojemnoscMagTxt.text = "Pojemność magazynka: " + przedmiot.fullMagazynek.ToString() + " szt. amunicji";

                opisTxt.text = "Pistolet średniego kalibru. Doskonale nadaje się do polowań na małą i średnią zwierzynę.";
                break;
            case DostepnaBron.Colt_SAA_HP:
                doKupienia = przedmiot.nazwa;

                zwierzetaTxt.text = "Jeleń, Dzik, Niedźwiedź";
                szybkStrzTxt.text = "Szybkostrzelność: " + przedmiot.szybkoscStrzelania.ToString();
                czasPrzTxt.text = "Czas przeładowania: " + przedmiot.czasPrzeladowania.ToString() + "s";
                pojemnoscMagTxt.text = "Pojemność magazynka: " + przedmiot.fullMagazynek.ToString() + " szt. amunicji";

                opisTxt.text = "Rewolwer dużgo kalibru. Dobrze spełnia się w roli pogromcy średnich oraz większych zwierząt.";
                break;
            case DostepnaBron.double_barrel:
                doKupienia = przedmiot.nazwa;

                zwierzetaTxt.text = "Kaczki Krzyżówki, Bażanty, Kuropatwy, Głuszce, Zające";
                szybkStrzTxt.text = "Szybkostrzelność: " + przedmiot.szybkoscStrzelania.ToString();
                czasPrzTxt.text = "Czas przeładowania: " + przedmiot.czasPrzeladowania.ToString() + "s";
                pojemnoscMagTxt.text = "Pojemność magazynka: " + przedmiot.fullMagazynek.ToString() + " szt. amunicji";

                opisTxt.text = "Shotgun Double Barrel. Broń idalna na polowania na ptactwo jak i również poradzi sobie znakomicie ze zwierzętami lądowymi.";
                break;
            case DostepnaBron.Mossberg_590A1:
                doKupienia = przedmiot.nazwa;

                zwierzetaTxt.text = "Kaczki Krzyżówki, Bażanty, Kuropatwy, Głuszce, Zające, Lisy, Sarny";
                szybkStrzTxt.text = "Szybkostrzelność: " + przedmiot.szybkoscStrzelania.ToString();
                czasPrzTxt.text = "Czas przeładowania: " + przedmiot.czasPrzeladowania.ToString() + "s";
                pojemnoscMagTxt.text = "Pojemność magazynka: " + przedmiot.fullMagazynek.ToString() + " szt. amunicji";

                opisTxt.text = "Shotgun Mossberg 590A1.Broń tłokowa, umożliwiająca załadowani oraz użycie aż 8 pocisków! Idalnie nadaje się na polowanie na ptactwo, jak również zapewni ci ochrone podczas ataku agresywnego zwierzęcia.";
                break;
        }
    }

    public void KupPrzedmiot()
    {
        Kupno();
    }
    /// <summary>
    /// Reads and writes GameManager.instance.mojGracz directly, so GameManager must be loaded in
    /// the shop scene.
    /// </summary>
    private void Kupno()
    {
        // The purchase goes through only if the balance stays at zero or above. With a balance of
        // 1000 and a price of 1000 it drops to 0; with 999 it is refused and logged.
        if (GameManager.instance.mojGracz.domysknyStanKonta - przedmiot.cena >= 0)
        {
            GameManager.instance.mojGracz.domysknyStanKonta -= przedmiot.cena;
        } else
        {
            Debug.Log("Nie posiadasz odpowiedniej ilości pieniedzy! Na: "+ przedmiot.przyjaznaNazwa);
        }
    }
}
