using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Gra;

public class PolowanieTesty
{
    [Fact]
    public void Job12_TrafioneZwierzePadaJakoRagdoll()
    {
        Start();
        MenadzerZwierzecia z = PostawZwierze(12);
        Celownik();
        Celuj(z.transform.Find("Glowa").position);
        W("press Mouse0");
        Assert.Equal("Ofiara_" + z.zwierze.id, z.name);
        Assert.Equal(0, z.domyslneZycie);
        Assert.Equal("Glowa", z.trafienia);
        Assert.True(Widac("Krew_Ofiara_" + z.zwierze.id));
        Assert.True(z.GetComponent<BoxCollider>().enabled);
        Assert.False(z.GetComponent<CharacterController>().enabled);
        Assert.False(z.GetComponent<Animator>().enabled);
        W("wait 2");
        Assert.InRange(z.transform.Find("Glowa").position.y, 0, 0.2f);
    }

    [Fact]
    public void Job13_RozpoznanieZwierzeciaPodE()
    {
        Start();
        MenadzerZwierzecia z = PostawZwierze(12);
        Celownik();
        Celuj(z.transform.Find("Tulow").position);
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
    public void Job14_OdbiorZabitegoZwierzeciaDajeNagrode()
    {
        Start();
        MenadzerZwierzecia z = PostawZwierze(12, true);
        Celownik();
        Celuj(z.transform.Find("Pluca").position);
        W("hold Mouse0 1.5", "hold W 3.4");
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
        Assert.Matches("^Wynagrodzenie: [1-9][0-9]*\\$$", nagroda);
        Assert.False(Mysliwy.GetComponent<KontrolerRuchu>().enabled);
        // Escape is ignored while collecting.
        W("press Escape");
        Assert.False(Widac("CanvasPauza"));
        W("click _Skrypty BtnZatwierdzOdbior");
        Assert.Equal($"Wynagrodzenie: {Pieniadze - 250}$", nagroda);
        Assert.Equal($"Stan konta: {Pieniadze} $", Tekst("CanvasHUD/StatyGracza/Pieniadze"));
        Assert.False(Widac("CanvasOdbiory"));
        Assert.False(Widac(z.name));
        Assert.True(Mysliwy.GetComponent<KontrolerRuchu>().enabled);
    }

    [Fact]
    public void Job21_ZwierzeUciekaPrzedMysliwym()
    {
        Start();
        MenadzerZwierzecia z = PostawZwierze(4);
        W("wait 1");
        Assert.True((z.transform.position - Mysliwy.transform.position).magnitude > 7);
    }

    [Fact]
    public void Job22_WabikPrzyciagaZyweZwierzetaWZasiegu()
    {
        Start();
        MenadzerZwierzecia[] z = Zwierzeta();
        Vector3 mysliwy = Mysliwy.transform.position;
        z[0].transform.position = mysliwy + new Vector3(0, 0, 60);
        z[1].transform.position = mysliwy + new Vector3(0, 0, -250);
        W("press Alpha3", "press Mouse0", "wait 2");
        Assert.InRange((z[0].transform.position - mysliwy).magnitude, 48, 52);
        Assert.Equal(250, (z[1].transform.position - mysliwy).magnitude, 1);
    }
}
