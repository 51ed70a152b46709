/*
 * Drives the in-game HUD. Start caches text and image components by fixed child indices under hud.
 * UstawWidokAmmo then writes the weapon name and ammo counts, and RozpoznajZwierze fills an animal
 * panel that a two-second coroutine hides again. Start must run before either public method,
 * because both use the cached references.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KontrolerGUI : MonoBehaviour
{
    public GameObject hud;
    [HideInInspector]
    public GameObject info_zwierze;
    //UI - bron
    private Text nazwaBroniTxt;
    private Text amunicjaTxt;
    private Text amunicjaZapasowaTxt;
    //UI - zwierze
    private Image zwierzeIkonka;
    //UI - Interakcja
    public Image ikonkaInterakcji;
    private Text nazwaTxt;
    private Text plecTxt;
    private Text wagaTxt;
    private Text trofeumTxt;
    void Start()
    {
        // Child 0 of hud holds the weapon texts (name, magazine, reserve) and child 1 the animal
        // panel (icon, name, sex, weight, trophy); reordering those children breaks every lookup
        // below.
        info_zwierze = hud.transform.GetChild(1).gameObject; //Panelo Info_Zwierzęcia

        //Bron - Info
        nazwaBroniTxt = hud.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>();
        amunicjaTxt = hud.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>();
        amunicjaZapasowaTxt = hud.transform.GetChild(0).transform.GetChild(2).GetComponent<Text>();

        //ZWIERZĘCIE - INFO
        zwierzeIkonka = hud.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>();
        nazwaTxt = hud.transform.GetChild(1).transform.GetChild(1).GetComponent<Text>();
        plecTxt = hud.transform.GetChild(1).transform.GetChild(2).GetComponent<Text>();
        wagaTxt = hud.transform.GetChild(1).transform.GetChild(3).GetComponent<Text>();
        trofeumTxt = hud.transform.GetChild(1).transform.GetChild(4).GetComponent<Text>();

        info_zwierze.SetActive(false);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Also turns the whole hud back on, undoing any earlier SetActive(false) on it.
    /// </summary>
    public void UstawWidokAmmo(Bron aktywnaBron)
    {
        hud.SetActive(true);

        nazwaBroniTxt.text = aktywnaBron.przyjaznaNazwa;
        amunicjaTxt.text = aktywnaBron.magazynek.ToString();
        amunicjaZapasowaTxt.text = aktywnaBron.nabojeZapasowe.ToString();
    }

    private IEnumerator Odliczaj()
    {
        yield return new WaitForSeconds(2);

        info_zwierze.SetActive(false);
    }

    /// <summary>
    /// Waits one second and then hides the interaction icon; it has to be passed to StartCoroutine,
    /// since calling the iterator directly runs none of its body.
    /// </summary>
    public IEnumerator PokazIkonkeInterakcji()
    {
        yield return new WaitForSeconds(1);

        ikonkaInterakcji.gameObject.SetActive(false);
    }

    public void RozpoznajZwierze(MenadzerZwierzecia zwierze)
    {
        info_zwierze.SetActive(true);

        zwierzeIkonka.sprite = Zwierzeta.WezIkonkeZwierzecia(zwierze.zwierze.gatunek);
        nazwaTxt.text = "Nazwa: " + zwierze.zwierze.przyjaznaNazwa;
        plecTxt.text = zwierze.zwierze.plec.ToString();
        wagaTxt.text = string.Format("Waga: {0}", zwierze.zwierze.masa);
        trofeumTxt.text = string.Format("Trofeum: {0}", zwierze.zwierze.ocenaTrofeum);

        // Each call starts its own timer, so a second recognition within two seconds can be hidden
        // early by the first call's timer.
        StartCoroutine(Odliczaj());
    }
}
