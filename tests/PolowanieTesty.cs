/*
 * Exercises hunting in the reserve scene: an animal is placed ahead of the hunter, body parts
 * found by name are aimed at and shot, and kills are inspected with E and collected for money.
 * Health is read from the animal manager's domyslneZycie, which must still be 100 after a shot
 * that misses. Waits such as 0.6 s after a shot let the hit land before anything is asserted. The
 * later tests check that an animal flees from the hunter and that the lure pulls only animals in
 * range.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Gra;

public class PolowanieTesty
{
    [Fact]
    public void TrafioneZwierzePadaJakoRagdoll()
    {
        Start();
        MenadzerZwierzecia z = PostawZwierze(12);
        Celownik();
        // A wall in the way takes the shot and its hole; the animal behind it is unhurt.
        GameObject sciana = new GameObject("Sciana");
        sciana.AddComponent<BoxCollider>().size = new Vector3(3, 3, 0.2f);
        // The wall is placed 6 units ahead of the hunter along +z, so it lies on the line of fire.
        sciana.transform.position = Mysliwy.transform.position + Vector3.forward * 6;
        Celuj(z.transform.Find("Glowa").position);
        W("press Mouse0", "wait 0.6");
        Assert.Equal(100, z.domyslneZycie);
        // The hole must sit 0.11 before the wall's centre, to three decimals. The box is 0.2
        // thick, so its near face is 0.1 before the centre, and the hole sits a further 0.01 off
        // that face.
        Assert.Equal(sciana.transform.position.z - 0.11f, O("Dziura(Clone)").transform.position.z, 3);
        Object.Destroy(sciana);
        // Along the body from behind, one shot hurts once, by the tail that it meets first.
        Celuj(z.transform.Find("Ogon").position);
        W("press Mouse0", "wait 0.6");
        // The bounds are 117 × 0.19 and 113 × 0.09, the Ogon range from the damage test, so health
        // must end between 77.77 and 89.83. A value in this range means only a single part took
        // damage.
        Assert.InRange(z.domyslneZycie, 100 - 117 * 0.19f, 100 - 113 * 0.09f);
        Celuj(z.transform.Find("Glowa").position);
        W("press Mouse0");
        Assert.Equal("Ofiara_" + z.zwierze.id, z.name);
        Assert.Equal(0, z.domyslneZycie);
        Assert.Equal("Glowa", z.trafienia);
        Assert.True(Widac("Krew_Ofiara_" + z.zwierze.id));
        Assert.True(z.GetComponent<BoxCollider>().enabled);
        Assert.False(z.GetComponent<CharacterController>().enabled);
        Assert.False(z.GetComponent<Animator>().enabled);
        // The two seconds let the ragdoll fall, so that the head comes to rest within 0.2 of the
        // ground.
        W("wait 2");
        Assert.InRange(z.transform.Find("Glowa").position.y, 0, 0.2f);
    }

    [Fact]
    public void RozpoznanieZwierzeciaPodE()
    {
        Start();
        MenadzerZwierzecia z = PostawZwierze(12);
        Celownik();
        Celuj(z.transform.Find("Tulow").position);
        // The interaction icon has to appear while aiming at the body, before E is pressed. The
        // panel texts are then compared with the animal's own fields, not with fixed strings.
        Assert.True(Widac("CanvasHUD/IkonkaInterakcji"));
        W("press E");
        Assert.Equal("Nazwa: " + z.zwierze.przyjaznaNazwa, Tekst("PanelZwierzecia/Nazwa"));
        Assert.Equal(z.zwierze.plec, Tekst("PanelZwierzecia/Plec"));
        Assert.Equal("Waga: " + z.zwierze.masa, Tekst("PanelZwierzecia/Waga"));
        Assert.Equal("Trofeum: " + z.zwierze.ocenaTrofeum, Tekst("PanelZwierzecia/Trofeum"));
        Assert.Equal(Zwierzeta.WezIkonkeZwierzecia(z.zwierze.gatunek), O("PanelZwierzecia/Ikona").GetComponent<UnityEngine.UI.Image>().sprite);
        // The aim leaves the animal: the icon goes within a second, the panel after two.
        W("mouse 5 0", "wait 1");
        Assert.False(Widac("CanvasHUD/IkonkaInterakcji"));
        Assert.True(Widac("PanelZwierzecia"));
        W("wait 1");
        Assert.False(Widac("PanelZwierzecia"));
    }

    [Fact]
    public void OdbiorZabitegoZwierzeciaDajeNagrode()
    {
        Start();
        MenadzerZwierzecia z = PostawZwierze(12, true);
        Celownik();
        Celuj(z.transform.Find("Pluca").position);
        // One and a half seconds of held fire kills the animal, and 3.4 s of walking forward
        // brings the hunter onto it, where the interaction icon must show.
        W("hold Mouse0 1.5", "hold W 3.4");
        Assert.True(Widac("CanvasHUD/IkonkaInterakcji"));
        // Walked off the kill, E collects nothing until the hunter is back at it.
        W("hold S 1", "press E");
        Assert.False(Widac("CanvasOdbiory") || Widac("CanvasHUD/IkonkaInterakcji"));
        W("hold W 1");
        Assert.True(Widac("CanvasHUD/IkonkaInterakcji"));
        W("press E");
        Assert.Equal("Nazwa: " + z.zwierze.przyjaznaNazwa, Tekst("CanvasOdbiory/Nazwa"));
        Assert.Equal("Płeć: " + z.zwierze.plec, Tekst("CanvasOdbiory/Plec"));
        Assert.StartsWith("Klasa: Zwierzyna ", Tekst("CanvasOdbiory/Klasa"));
        Assert.Equal("Ocena: " + z.zwierze.ocenaTrofeum, Tekst("CanvasOdbiory/Ocena"));
        string rzadkosc = KontrolerWyliczen.WyliczRzadkoscTrofeum(z.zwierze.ocenaTrofeum, z.zwierze.gatunek, z);
        Assert.Equal("Unikalkość: " + rzadkosc, Tekst("CanvasOdbiory/Rzadkosc"));
        Assert.Equal(KontrolerWyliczen.NadajOdznake(rzadkosc), O("CanvasOdbiory/Odznaka").GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Equal("Waga: " + z.zwierze.masa, Tekst("CanvasOdbiory/Waga"));
        Assert.Equal("Rezerwat: Central_Europe", Tekst("CanvasOdbiory/Rezerwat"));
        Assert.Equal("Trafienie w: Płuca", Tekst("CanvasOdbiory/Trafienie"));
        string nagroda = Tekst("CanvasOdbiory/Wynagrodzenie");
        // The reward line must be a positive whole amount with no leading zero, such as
        // Wynagrodzenie: 180$.
        Assert.Matches("^Wynagrodzenie: [1-9][0-9]*\\$$", nagroda);
        Assert.False(Mysliwy.GetComponent<KontrolerRuchu>().enabled);
        // Escape is ignored while collecting.
        W("press Escape");
        Assert.False(Widac("CanvasPauza"));
        W("click _Skrypty BtnZatwierdzOdbior");
        // nagroda was read before confirming. This check therefore ties the shown reward to the
        // balance afterwards: the balance must be exactly 250, the starting money, plus the shown
        // amount.
        Assert.Equal($"Wynagrodzenie: {Pieniadze - 250}$", nagroda);
        Assert.Equal($"Stan konta: {Pieniadze} $", Tekst("CanvasHUD/StatyGracza/Pieniadze"));
        Assert.False(Widac("CanvasOdbiory"));
        Assert.False(Widac(z.name));
        Assert.True(Mysliwy.GetComponent<KontrolerRuchu>().enabled);
        // Two kills end to end: the hunter stands in both, steps back off the far one, and E
        // collects and removes the near one.
        MenadzerZwierzecia[] para = Zwierzeta().Take(2).ToArray();
        // Lossy scale z makes the gap follow each animal's size. The second animal stands 1.4·sA +
        // sB beyond the first; with both scales at 1 that is 2.4 units further, or 8.4 ahead of
        // the start.
        float sA = para[0].transform.lossyScale.z, sB = para[1].transform.lossyScale.z;
        Vector3 start = Mysliwy.transform.position;
        para[0].transform.position = start + Vector3.forward * 6;
        para[1].transform.position = start + Vector3.forward * (6 + 1.4f * sA + sB);
        // The game manager call with 1000 and Pluca has to leave both animals dead, because the
        // collection that follows needs kills.
        foreach (MenadzerZwierzecia m in para) GameManager.instance.OdbierzHPZwierze(m, 1000, "Pluca");
        W("wait 0.1");
        // With sA = 1 the hunter first stands at 7.4, where both kills overlap, and then steps
        // back to 6.4.
        Mysliwy.transform.position = start + Vector3.forward * (6 + 1.4f * sA);
        W("wait 0.1");
        Mysliwy.transform.position = start + Vector3.forward * (5 + 1.4f * sA);
        W("wait 0.1", "press E", "click _Skrypty BtnZatwierdzOdbior");
        Assert.False(Widac(para[0].name));
        Assert.True(Widac(para[1].name));
    }

    [Fact]
    public void ZwierzeUciekaPrzedMysliwym()
    {
        Start();
        MenadzerZwierzecia z = PostawZwierze(4);
        W("wait 1");
        Assert.True((z.transform.position - Mysliwy.transform.position).magnitude > 7);
    }

    [Fact]
    public void WabikPrzyciagaZyweZwierzetaWZasiegu()
    {
        Start();
        MenadzerZwierzecia[] z = Zwierzeta();
        Vector3 mysliwy = Mysliwy.transform.position;
        // The near animal is 60 ahead and the far one 250 behind. After the lure (Alpha3) is used
        // and 2 s pass, the near one must be within 48–52 of the hunter, while the far one stays
        // at 250 to one decimal.
        z[0].transform.position = mysliwy + new Vector3(0, 0, 60);
        z[1].transform.position = mysliwy + new Vector3(0, 0, -250);
        W("press Alpha3", "press Mouse0", "wait 2");
        Assert.InRange((z[0].transform.position - mysliwy).magnitude, 48, 52);
        Assert.Equal(250, (z[1].transform.position - mysliwy).magnitude, 1);
    }
}
