/*
 * Checks the reserve scene from the player's side. It covers the starting HUD and animal spawns,
 * walking, running, crouching, jumping and looking, weapon and lure selection, scope timing,
 * firing and reload counts, pause, the inventory, challenge and shop panels, save and load,
 * leaving the scene and sound logging. Each test begins with Start and then reads game state
 * through component fields, UI text at hierarchy paths and the console, where played sounds appear
 * with a ♪ prefix. Many waits are set just before or after the game's own delays, so a change to a
 * speed, interval or reload time fails an assertion here.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Gra;

public class RezerwatTesty
{
    [Fact]
    public void WejscieDoRezerwatuPokazujeHudIPieciaZwierzatNaZiemi()
    {
        // Every visit, not only the first, brings five animals of the three species.
        for (int wizyta = 0; wizyta < 3; wizyta++)
        {
            // A different ziarno on each pass checks the five-animal spawn under several random
            // draws. The empty Gracz and Poziom values show a player with no name or level.
            Start(ziarno: wizyta);
            Assert.Equal("Gracz: ", Tekst("CanvasHUD/StatyGracza/Nazwa"));
            Assert.Equal("Poziom: ", Tekst("CanvasHUD/StatyGracza/Poziom"));
            Assert.Equal("Stan konta: 250 $", Tekst("CanvasHUD/StatyGracza/Pieniadze"));
            MenadzerZwierzecia[] zwierzeta = Zwierzeta();
            Assert.Equal(5, zwierzeta.Length);
            Assert.All(zwierzeta, z =>
            {
                Assert.Contains(z.name, new[] { "Lis_Rudy", "Sarna", "Jelen" });
                Assert.Equal(0, z.transform.position.y, 3);
                Assert.True(z.zwierze.masa > 0);
            });
            // Counting distinct positions rules out two animals spawned at the same point.
            Assert.Equal(5, zwierzeta.Select(z => z.transform.position).Distinct().Count());
        }
    }

    [Fact]
    public void ChodzenieBiegKucanieSkokIRozgladanie()
    {
        Start();
        Transform gracz = Mysliwy.transform;
        KontrolerRuchu ruch = gracz.GetComponent<KontrolerRuchu>();
        Animator animator = O("Gracz/TrzymaczKamery/Kamera/TrzymaczBroni").GetComponent<Animator>();
        Rigidbody rb = gracz.GetComponent<Rigidbody>();
        // Holds the given keys for one second and samples horizontal speed while they are still
        // down. It then releases them and waits another second, so each call starts well after the
        // previous keys came up. The y part of the velocity is dropped, so vertical motion does
        // not count.
        float Predkosc(params KeyCode[] klawisze)
        {
            foreach (KeyCode k in klawisze) Host.SetKey(k, true);
            W("wait 1");
            foreach (KeyCode k in klawisze) Host.SetKey(k, false);
            float v = new Vector3(rb.velocity.x, 0, rb.velocity.z).magnitude;
            W("wait 1");
            return v;
        }
        Host.SetKey(KeyCode.W, true);
        W("wait 0.5");
        Assert.True(animator.GetBool("Idzie"));
        Host.SetKey(KeyCode.W, false);
        // Walking must settle at 3.5 and running with Shift at exactly double, 7, both to three
        // decimals.
        Assert.Equal(3.5f, Predkosc(KeyCode.W), 3);
        Assert.Equal(7, Predkosc(KeyCode.W, KeyCode.LeftShift), 3);
        // Crouching holds on the ground, even with Shift: half height, crouch speed.
        Host.SetKey(KeyCode.LeftControl, true);
        W("hold W+LeftShift 0.5");
        Assert.Equal(KontrolerRuchu.StadiumRuchu.kucanie, ruch.stadium);
        Assert.Equal(0.5f, gracz.localScale.y);
        Assert.False(animator.GetBool("Biegnie"));
        Host.SetKey(KeyCode.LeftControl, false);
        // The measurement holds Control together with Shift and must give the walking speed 3.5.
        // After the keys are released, the height scale must be back to 1.
        Assert.Equal(3.5f, Predkosc(KeyCode.W, KeyCode.LeftShift, KeyCode.LeftControl), 3);
        Assert.Equal(1, gracz.localScale.y);

        // 0.3 s after Space the hunter must be above 1.5. Two seconds later he must be back at the
        // standing height of 1, to two decimals.
        W("press Space", "wait 0.3");
        Assert.True(gracz.position.y > 1.5f);
        W("wait 2");
        Assert.Equal(1, gracz.position.y, 2);

        // After the large vertical step the camera must point straight up, within 1 degree. The
        // horizontal part must turn the Nogi object, not only the camera, 40 degrees from world
        // forward.
        W("mouse 5 20");
        Transform kamera = O("Gracz/TrzymaczKamery/Kamera").transform;
        Assert.Equal(0, Vector3.Angle(kamera.forward, Vector3.up), 1);
        Assert.Equal(40, Vector3.Angle(Vector3.forward, O("Gracz/Nogi").transform.forward), 1);
    }

    [Fact]
    public void Klawisze123WyjmujaBronieIWabik()
    {
        Start();
        // The M300 comes out with 6 rounds loaded and 100 in reserve. The shooting and reload
        // tests count down from these numbers.
        W("press Alpha1");
        Assert.Equal("Sztucer M300", Tekst("CanvasHUD/Hud/PanelBroni/NazwaBroni"));
        Assert.Equal("6", Tekst("CanvasHUD/Hud/PanelBroni/Amunicja"));
        Assert.Equal("100", Tekst("CanvasHUD/Hud/PanelBroni/AmunicjaZapasowa"));
        W("press Alpha2");
        Assert.Equal("Rewolwer Colt SAA HP", Tekst("CanvasHUD/Hud/PanelBroni/NazwaBroni"));
        Assert.True(Widac("TrzymaczBroni/Colt_SAA_HP"));
        Assert.False(Widac("TrzymaczBroni/M300"));
        // With the lure out, the whole weapon HUD panel is hidden.
        W("press Alpha3");
        Assert.Equal("Pisk Koźlęcia", Mysliwy.GetComponent<MenadzerEkwipunku>().aktywnyWabik.przyjaznaNazwa);
        Assert.True(Widac("TrzymaczSprzetu/wabik_pisk"));
        Assert.False(Widac("CanvasHUD/Hud"));
    }

    [Fact]
    public void CelowanieZmieniaPoleWidzeniaPoPolSekundzie()
    {
        Start();
        Camera kamera = O("Gracz/TrzymaczKamery/Kamera").GetComponent<Camera>();
        Strzelanie strzelanie = Mysliwy.GetComponent<Strzelanie>();
        // The zoom lands between 0.3 and 0.5 s after scoping. At 0.3 s the field of view is still
        // 60, and by 0.5 s it is 50. The gun is ready to fire only once the view is at 50.
        W("press Alpha1", "press Mouse1", "wait 0.3");
        Assert.Equal(60, kamera.fieldOfView);
        Assert.False(strzelanie.gotowyDoStrzalu);
        W("wait 0.2");
        Assert.Equal(50, kamera.fieldOfView);
        Assert.True(strzelanie.gotowyDoStrzalu);
        W("press Mouse1");
        Assert.Equal(60, kamera.fieldOfView);
        Assert.False(strzelanie.gotowyDoStrzalu);
        // Scoped out again within half a second, the pending zoom does not come.
        W("press Mouse1", "wait 0.2", "press Mouse1", "wait 0.5");
        Assert.Equal(60, kamera.fieldOfView);
        Assert.False(strzelanie.gotowyDoStrzalu);
    }

    [Fact]
    public void StrzalZostawiaBlyskPociskIDziureIZabieraNaboj()
    {
        Start();
        Celownik();
        W("mouse 0 -2", "press Mouse0");
        Assert.Contains("♪ M300_strzal", Konsola());
        // One shot drops the magazine from 6 to 5. The flash and the flying bullet are gone within
        // a second, while the hole lasts more than one second and under five.
        Assert.Equal(5, AktywnaBron.magazynek);
        Assert.True(Widac("Wystrzal(Clone)") && Widac("LecacyPocisk(Clone)") && Widac("Dziura(Clone)"));
        W("wait 1");
        Assert.False(Widac("Wystrzal(Clone)") || Widac("LecacyPocisk(Clone)"));
        Assert.True(Widac("Dziura(Clone)"));
        W("wait 4");
        Assert.False(Widac("Dziura(Clone)"));
        // Held fire shoots once per interval (0.6 s) until the magazine is empty.
        Konsola();
        W("hold Mouse0 4");
        Assert.Equal(5, Regex.Matches(Konsola(), "M300_strzal").Count);
        Assert.Equal(0, AktywnaBron.magazynek);
    }

    [Fact]
    public void PrzeladowanieUzupelniaMagazynekZZapasu()
    {
        Start();
        Celownik();
        // One round fired leaves 5. The reload completes between 3.2 and 3.3 s, moving one round
        // from the 100 in reserve (leaving 99) and filling the magazine back to 6.
        W("press Mouse0", "press R");
        Assert.Contains("♪ M300_przeladowanie", Konsola());
        W("wait 3.2");
        Assert.Equal(5, AktywnaBron.magazynek);
        W("wait 0.1");
        Assert.Equal(6, AktywnaBron.magazynek);
        Assert.Equal(99, AktywnaBron.nabojeZapasowe);
        // A full magazine: nothing happens.
        W("press R");
        Assert.DoesNotContain("przeladowanie", Konsola());
        Assert.False(Mysliwy.GetComponent<Strzelanie>().przedladowanie);
    }

    [Fact]
    public void EscapePauzujeIWznawia()
    {
        Start();
        Celownik();
        W("press Escape");
        Assert.True(Widac("CanvasPauza"));
        Assert.False(Widac("CanvasHUD"));
        // Pause must stop camera look and movement and show the cursor, confined to the window
        // rather than locked.
        Assert.False(O("Kamera").GetComponent<KontrolerKamery>().enabled);
        Assert.False(Mysliwy.GetComponent<KontrolerRuchu>().enabled);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        // A click on a pause button does not fire the scoped gun.
        W("press Mouse0");
        Assert.Equal(6, AktywnaBron.magazynek);
        W("press Escape");
        Assert.False(Widac("CanvasPauza"));
        Assert.True(Widac("CanvasHUD"));
        // Resuming must turn shooting and movement back on and lock the cursor again.
        Assert.True(Mysliwy.GetComponent<Strzelanie>().enabled && Mysliwy.GetComponent<KontrolerRuchu>().enabled);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void EkwipunekIWyzwaniaWykluczajaSie()
    {
        Start();
        W("press I");
        Assert.True(Widac("CanvasEkwipunek"));
        Assert.False(Mysliwy.GetComponent<KontrolerRuchu>().enabled);
        W("press I");
        Assert.False(Widac("CanvasEkwipunek"));
        Assert.True(Mysliwy.GetComponent<KontrolerRuchu>().enabled);
        // The two panels exclude each other: opening one by its button closes the other, in either
        // order.
        W("click _Skrypty BtnEkwipunek");
        Assert.True(Widac("CanvasEkwipunek"));
        W("click _Skrypty BtnWyzwania");
        Assert.True(Widac("CanvasWyzwania"));
        Assert.False(Widac("CanvasEkwipunek"));
        W("click _Skrypty BtnEkwipunek");
        Assert.False(Widac("CanvasWyzwania"));
        Assert.True(Widac("CanvasEkwipunek"));
    }

    [Fact]
    public void SklepPokazujeGrupySzczegolyIKupuje()
    {
        Start();
        Celownik();
        W("press Mouse0", "press Mouse1", "click _Skrypty BtnEkwipunek");
        const string m300 = "Sklep/Segregator/Sztucery/Przedmiot_M300/";
        Assert.Equal("Sztucer M300", Tekst(m300 + "Nazwa"));
        Assert.Equal("sztucer", Tekst(m300 + "Klasa"));
        // The M300 is listed at 9350. Further down, a balance of 10000 must drop to 1600 after
        // buying the Mossberg, so that item costs 8400.
        Assert.Equal("9350", Tekst(m300 + "Cena"));
        Assert.Equal("ikona_M300", O(m300 + "Ikona").GetComponent<UnityEngine.UI.Image>().sprite.name);
        W("click Przedmiot_M300 PokazSzczegoly");
        Assert.Equal("Pojemność magazynka: 6 szt. amunicji", Tekst("InfoPanel/Pojemnosc"));
        // Commas are replaced with dots, so 3.3 matches even where the number is formatted with a
        // decimal comma.
        Assert.Equal("Czas przeładowania: 3.3s", Tekst("InfoPanel/CzasPrzeladowania").Replace(',', '.'));
        Assert.Equal("Lis, Sarna, Jeleń, Dzik", Tekst("InfoPanel/Zwierzeta"));
        Assert.StartsWith("M300 jest to sztucer", Tekst("InfoPanel/Opis"));

        W("click _Skrypty BtnBronieKrotkie");
        Assert.False(Widac("Segregator/Sztucery"));
        Assert.Equal("bron_krotka", Tekst("Segregator/Krotkie/Przedmiot_Colt_1911/Klasa"));
        W("click _Skrypty BtnShotguny");
        Assert.False(Widac("Segregator/Krotkie"));
        Assert.True(Widac("Segregator/Shotguny/Przedmiot_Mossberg_590A1"));
        W("click _Skrypty BtnLuki");
        // The bows button must log the W trakcie pracy! notice.
        Assert.Contains("W trakcie pracy!", Konsola());

        W("click Przedmiot_Mossberg_590A1 KupPrzedmiot");
        // With the starting 250 the purchase is refused with a warning naming the item, and the
        // balance stays as it was.
        Assert.Contains("Nie posiadasz odpowiedniej ilości pieniedzy! Na: Shotgun Mossberg 590A1", Konsola());
        Assert.Equal(250, Pieniadze);
        // Raising the player's balance field to 10000 lets the same click succeed.
        GameManager.instance.mojGracz.domysknyStanKonta = 10000;
        W("click Przedmiot_Mossberg_590A1 KupPrzedmiot");
        Assert.Equal("Stan konta: 1600 $", Tekst("CanvasHUD/StatyGracza/Pieniadze"));
    }

    [Fact]
    public void F5ZapisujeAF6WczytujeNazweGracza()
    {
        File.Delete(Zapis);
        Start(0);
        W("click MenuGlowne BtnGraj", "type InpNick Mysliwy", "click MenuGlowne BtnPotwierdz");
        // Another .txt in the save folder, written later, is not the save.
        string inny = Path.Combine(FolderZapisu, "Inny.txt");
        File.WriteAllText(inny, "{\"nazwaGracza\":\"Inny\"}");
        File.SetLastWriteTime(inny, System.DateTime.Now.AddMinutes(1));
        // F6 must still load Mysliwy. Choosing the newest .txt in the folder would pick Inny here.
        W("press F6");
        File.Delete(inny);
        Assert.Equal("Gracz: Mysliwy", Tekst("CanvasHUD/StatyGracza/Nazwa"));
        Assert.Equal("Wczytano grę!", Tekst("CanvasHUD/ZapisText"));
        // The save is deleted first, so BtnZapisz must write it afresh with the same JSON the
        // creator produced.
        File.Delete(Zapis);
        W("click _Skrypty BtnZapisz");
        Assert.Equal("{\"nazwaGracza\":\"Mysliwy\"}", File.ReadAllText(Zapis));
        Assert.Equal("Zapisano grę!", Tekst("CanvasHUD/ZapisText"));
    }

    [Fact]
    public void WyjscieDoMenuIDoPulpitu()
    {
        Start();
        W("click _Skrypty BtnDoMenu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Start is called again because the menu button left the reserve scene.
        Start();
        W("click _Skrypty BtnDoPulpitu");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void DzwiekiBroniIOtoczenia()
    {
        Start();
        // Thirty seconds is enough for the revolver's shot and reload sounds and for several
        // ambience clips to be logged.
        W("press Alpha2", "press Mouse1", "wait 0.5", "press Mouse0", "press R", "wait 30");
        string konsola = Konsola();
        Assert.Contains("♪ Colt_SAA_HP_strzal", konsola);
        Assert.Contains("♪ Colt_SAA_HP_przeladowanie", konsola);
        // Ambience: one clip after another, never two at once.
        int las = Regex.Matches(konsola, "♪ las_").Count;
        Assert.InRange(las, 4, 7);
    }
}
