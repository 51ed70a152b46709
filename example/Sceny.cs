// What the Unity editor holds for the game: the assets (blank placeholders for the art and silent
// sounds) and the two scenes, built in code as the scripts read them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Sceny
{
    public const int WarstwaPodlogi = 8;

    static GameObject dziura;
    static GameObject krew;
    static readonly Dictionary<string, Sprite> grafiki = new Dictionary<string, Sprite>();
    static readonly List<AudioClip> dzwiekiLasu = new List<AudioClip>();
    static bool zarejestrowane;

    /// <summary>Registers the assets and the scenes "Menu" (0) and "Central_Europe" (1), once.</summary>
    public static void Zarejestruj()
    {
        if (zarejestrowane) return;
        zarejestrowane = true;
        Host.RegisterAssets(Assety);
        Host.RegisterScene("Menu", Menu);
        Host.RegisterScene("Central_Europe", CentralEurope);
    }

    static Sprite Grafika(string nazwa)
    {
        if (!grafiki.TryGetValue(nazwa, out Sprite s)) grafiki[nazwa] = s = new Sprite(nazwa);
        return s;
    }

    static AudioClip Dzwiek(string nazwa, float sekundy) => AudioClip.Create(nazwa, (int)(sekundy * 44100), 1, 44100, false);

    static GameObject Obiekt(string nazwa, Transform rodzic = null, float x = 0, float y = 0, float z = 0, bool aktywny = true)
    {
        GameObject go = new GameObject(nazwa);
        go.transform.SetParent(rodzic, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(aktywny);
        return go;
    }

    static Text Tekst(string nazwa, Transform rodzic, string tekst = "")
    {
        Text t = Obiekt(nazwa, rodzic).AddComponent<Text>();
        t.text = tekst;
        return t;
    }

    static Image Obraz(string nazwa, Transform rodzic, Sprite grafika = null)
    {
        Image i = Obiekt(nazwa, rodzic).AddComponent<Image>();
        i.sprite = grafika;
        return i;
    }

    static BoxCollider Pudlo(GameObject go, Vector3 srodek, Vector3 rozmiar, bool wyzwalacz = false)
    {
        BoxCollider b = go.AddComponent<BoxCollider>();
        b.center = srodek;
        b.size = rozmiar;
        b.isTrigger = wyzwalacz;
        return b;
    }

    /// <summary>Sets a private [SerializeField] field, as Unity's loader does.</summary>
    static void Ustaw(object obiekt, string pole, object wartosc) =>
        obiekt.GetType().GetField(pole, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(obiekt, wartosc);

    static void Assety()
    {
        foreach (DostepnaBron bron in Enum.GetValues<DostepnaBron>())
        {
            Host.RegisterAsset("Bronie/" + bron, Dzwiek(bron + "_strzal", 1));
            Host.RegisterAsset("Bronie/Reload/" + bron, Dzwiek(bron + "_przeladowanie", 2));
        }
        dzwiekiLasu.Add(Dzwiek("las_ptaki", 8));
        dzwiekiLasu.Add(Dzwiek("las_wiatr", 6));
        dzwiekiLasu.Add(Dzwiek("las_dzieciol", 5));

        dziura = Obiekt("Dziura");
        krew = Obiekt("Krew");

        GameObject wystrzal = Obiekt("Wystrzal");
        wystrzal.AddComponent<Samoniszczenie>();
        Host.RegisterAsset("Efekty/WystrzalBroni/Wystrzal", wystrzal);

        GameObject pocisk = Obiekt("LecacyPocisk");
        pocisk.AddComponent<Pocisk>();
        pocisk.AddComponent<Rigidbody>();
        Pudlo(pocisk, Vector3.zero, Vector3.one * 0.05f);
        Host.RegisterAsset("Efekty/WystrzalBroni/LecacyPocisk", pocisk);

        Host.RegisterAsset("Zwierzeta/Lis_Rudy", Zwierze("Lis_Rudy", 0.5f));
        Host.RegisterAsset("Zwierzeta/Sarna", Zwierze("Sarna", 1));
        Host.RegisterAsset("Zwierzeta/Jelen", Zwierze("Jelen", 1.4f));
    }

    /// <summary>An animal facing +z, its pivot at its feet; the six body parts make its ragdoll.</summary>
    static GameObject Zwierze(string nazwa, float skala)
    {
        GameObject go = Obiekt(nazwa);
        go.transform.localScale = Vector3.one * skala;
        Ustaw(go.AddComponent<MenadzerZwierzecia>(), "krewPrefab", krew);
        Hitbox hitbox = go.AddComponent<Hitbox>();
        Pudlo(go, new Vector3(0, 0.6f, 0.2f), new Vector3(1, 1.2f, 2.4f), true);
        CharacterController kontroler = go.AddComponent<CharacterController>();
        kontroler.center = new Vector3(0, 0.1f, 0);
        kontroler.radius = 0.1f;
        kontroler.height = 0.2f;
        go.AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<AI>();

        var czesci = new (string tag, Vector3 srodek, Vector3 rozmiar)[]
        {
            ("Glowa", new Vector3(0, 1.15f, 0.95f), new Vector3(0.25f, 0.3f, 0.3f)),
            ("Pluca", new Vector3(0, 0.85f, 0.5f), new Vector3(0.4f, 0.4f, 0.3f)),
            ("Tulow", new Vector3(0, 0.85f, 0), new Vector3(0.4f, 0.45f, 0.7f)),
            ("PNogi", new Vector3(0, 0.32f, 0.5f), new Vector3(0.3f, 0.56f, 0.2f)),
            ("TNogi", new Vector3(0, 0.32f, -0.3f), new Vector3(0.3f, 0.56f, 0.2f)),
            ("Ogon", new Vector3(0, 0.95f, -0.42f), new Vector3(0.1f, 0.1f, 0.14f)),
        };
        foreach (var c in czesci)
        {
            GameObject czesc = Obiekt(c.tag, go.transform, c.srodek.x, c.srodek.y, c.srodek.z);
            czesc.tag = c.tag;
            Rigidbody rb = czesc.AddComponent<Rigidbody>();
            rb.drag = 2;
            Pudlo(czesc, Vector3.zero, c.rozmiar);
            hitbox.ragdoll.Add(rb);
        }
        return go;
    }

    static void Menu()
    {
        GameObject menu = Obiekt("MenuGlowne");
        MenuGlowne menuGlowne = menu.AddComponent<MenuGlowne>();
        menuGlowne.panelKreatora = Obiekt("PanelKreatora", menu.transform, aktywny: false);
        Tekst("Opis", menuGlowne.panelKreatora.transform, "Podaj nick");
        menuGlowne.inpNick = Obiekt("InpNick", menuGlowne.panelKreatora.transform).AddComponent<InputField>();
        menuGlowne.panelRezerwat = Obiekt("PanelRezerwat", menu.transform, aktywny: false);
        Tekst("Rezerwat", menuGlowne.panelRezerwat.transform, "Central_Europe");
    }

    static void CentralEurope()
    {
        GameObject teren = Obiekt("Teren", null, 430, -0.5f, 430);
        teren.layer = WarstwaPodlogi;
        Pudlo(teren, Vector3.zero, new Vector3(860, 1, 860));

        GameObject skrypty = Obiekt("_Skrypty");
        GameManager gm = skrypty.AddComponent<GameManager>();
        KontrolerGUI gui = skrypty.AddComponent<KontrolerGUI>();
        Sklep sklep = skrypty.AddComponent<Sklep>();
        Assety assety = skrypty.AddComponent<Assety>();
        assety.lisSprite = Grafika("lis");
        assety.sarnaSprite = Grafika("sarna");
        assety.jelenSprite = Grafika("jelen");
        assety.brakOcena = Grafika("odznaka_brak");
        assety.brazOcena = Grafika("odznaka_braz");
        assety.srebroOcena = Grafika("odznaka_srebro");
        assety.zlotoOcena = Grafika("odznaka_zloto");
        assety.diamentOcena = Grafika("odznaka_diament");
        gm.dziuraPrefab = dziura;

        // HUD
        gm.canvasHUD = Obiekt("CanvasHUD");
        Transform hud = gm.canvasHUD.transform;
        gm.statyGracza = Obiekt("StatyGracza", hud);
        Obraz("Awatar", gm.statyGracza.transform, Grafika("awatar"));
        foreach (string nazwa in new[] { "Nazwa", "Poziom", "Pieniadze" }) Tekst(nazwa, gm.statyGracza.transform);
        gui.hud = Obiekt("Hud", hud);
        Transform bron = Obiekt("PanelBroni", gui.hud.transform).transform;
        foreach (string nazwa in new[] { "NazwaBroni", "Amunicja", "AmunicjaZapasowa" }) Tekst(nazwa, bron);
        Transform zwierze = Obiekt("PanelZwierzecia", gui.hud.transform).transform;
        Obraz("Ikona", zwierze);
        foreach (string nazwa in new[] { "Nazwa", "Plec", "Waga", "Trofeum" }) Tekst(nazwa, zwierze);
        gui.ikonkaInterakcji = Obraz("IkonkaInterakcji", hud, Grafika("ikonka_interakcji"));
        gm.zapisText = Tekst("ZapisText", hud);

        gm.canvasPauza = Obiekt("CanvasPauza", aktywny: false);
        Tekst("Tytul", gm.canvasPauza.transform, "Pauza");
        gm.canvasWyzwania = Obiekt("CanvasWyzwania", aktywny: false);
        Tekst("Tytul", gm.canvasWyzwania.transform, "Wyzwania");

        // Inventory with the shop: one group of entries for each weapon type.
        gm.canvasEkwipunek = Obiekt("CanvasEkwipunek", aktywny: false);
        sklep.canvasSklep = Obiekt("Sklep", gm.canvasEkwipunek.transform).transform;
        Transform segregator = Obiekt("Segregator", sklep.canvasSklep).transform;
        Ustaw(sklep, "segregator", segregator);
        var grupy = new (string nazwa, Bron.TypBroni typ)[] { ("Sztucery", Bron.TypBroni.sztucer), ("Krotkie", Bron.TypBroni.bron_krotka), ("Shotguny", Bron.TypBroni.shotgun) };
        foreach (var g in grupy)
        {
            Transform grupa = Obiekt(g.nazwa, segregator, aktywny: g.typ == Bron.TypBroni.sztucer).transform;
            foreach (Bron b in Bron.dostepneBronie.Values)
            {
                if (b.typBroni != g.typ) continue;
                GameObject wpis = Obiekt("Przedmiot_" + b.nazwa, grupa);
                SklepPrzedmiot przedmiot = wpis.AddComponent<SklepPrzedmiot>();
                Ustaw(przedmiot, "bron", b.Enum);
                Ustaw(przedmiot, "ikonkaPrzedmiotu", Grafika("ikona_" + b.nazwa));
                Obraz("Ikona", wpis.transform);
                foreach (string nazwa in new[] { "Nazwa", "Klasa", "Cena" }) Tekst(nazwa, wpis.transform);
            }
        }
        sklep.infoPanel = Obiekt("InfoPanel", sklep.canvasSklep).transform;
        Obraz("Ikona", sklep.infoPanel);
        foreach (string nazwa in new[] { "Zwierzeta", "CzasPrzeladowania", "Szybkostrzelnosc", "Pojemnosc", "Opis" }) Tekst(nazwa, sklep.infoPanel);

        // Collection panel: texts at children 1 to 11, the badge at child 14.
        gm.CanvasOdbiory = Obiekt("CanvasOdbiory", aktywny: false);
        Transform odbior = gm.CanvasOdbiory.transform;
        Tekst("Tytul", odbior, "Odbiór zwierzyny");
        foreach (string nazwa in new[] { "Nazwa", "Plec", "Klasa", "Ocena", "Rzadkosc", "Waga", "Rezerwat", "Trafienie", "Wynagrodzenie", "PD", "PunktyBroni" })
            Tekst(nazwa, odbior);
        Obraz("TrafienieImg", odbior);
        Obiekt("BtnZatwierdz", odbior);
        Obraz("Odznaka", odbior);

        GameObject dzwieki = Obiekt("DzwiekiGry");
        dzwieki.AddComponent<MenadzerDzwiekowGry>().dzwieki.AddRange(dzwiekiLasu);
        Obiekt("OtoczenieLas", dzwieki.transform).AddComponent<AudioSource>();

        // The hunter, standing on the ground.
        GameObject gracz = Obiekt("Gracz", null, 430, 1, 430);
        gracz.tag = "Player";
        gracz.AddComponent<Rigidbody>();
        Pudlo(gracz, Vector3.zero, new Vector3(1, 2, 1));
        gracz.AddComponent<Gracz>();
        gracz.AddComponent<GraczGO>();
        KontrolerRuchu ruch = gracz.AddComponent<KontrolerRuchu>();
        gracz.AddComponent<MenadzerEkwipunku>();
        gracz.AddComponent<Strzelanie>();
        Transform kamera = Obiekt("Kamera", Obiekt("TrzymaczKamery", gracz.transform, 0, 0.7f, 0).transform).transform;
        kamera.gameObject.AddComponent<Camera>();
        gm.kontrolerKamery = kamera.gameObject.AddComponent<KontrolerKamery>();
        GameObject trzymaczBroni = Obiekt("TrzymaczBroni", kamera);
        trzymaczBroni.AddComponent<Animator>();
        foreach (string nazwa in new[] { "M300", "Colt_SAA_HP" })
            Obiekt("Wystrzal", Obiekt(nazwa, trzymaczBroni.transform, 0.25f, -0.25f, 0.5f, false).transform, 0, 0.05f, 0.6f);
        Obiekt("wabik_pisk", Obiekt("TrzymaczSprzetu", kamera).transform, 0.2f, -0.2f, 0.4f, false);
        GameObject audio = Obiekt("Audio", gracz.transform);
        audio.AddComponent<MenadzerDzwiekowGracza>();
        Obiekt("ZrodloDzwieku", audio.transform).AddComponent<AudioSource>();
        Obiekt("Kroki", audio.transform).AddComponent<AudioSource>();
        ruch.nogiTransform = gm.kontrolerKamery.nogiTransform = Obiekt("Nogi", gracz.transform).transform;
        ruch.podloga = 1 << WarstwaPodlogi;
    }
}
