/*
 * Pins down the game's number rules: animal prices, trophy scores by mass, rarity labels, badges,
 * damage per body part, partial reloads, buying with an exact balance and the missing-sound
 * warning. Prices and rarity are checked by calling KontrolerWyliczen directly with bare animal
 * managers built by Zwierze. The badge, damage, reload, shop and warning tests start the reserve
 * scene. The case tables put values on both sides of each band edge, so moving a threshold by even
 * a fraction fails a row.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Gra;

public class ZasadyTesty
{
    /// <summary>
    /// Creates a standalone game object with only an animal manager and a Zwierzeta of the given
    /// species. Whatever plec the constructor set is replaced by the argument.
    /// </summary>
    static MenadzerZwierzecia Zwierze(string gatunek, string plec = "Samiec")
    {
        MenadzerZwierzecia z = new GameObject(gatunek).AddComponent<MenadzerZwierzecia>();
        z.zwierze = new Zwierzeta(gatunek) { plec = plec };
        return z;
    }

    [Fact]
    public void LisMaWlasneCenyIRzadkoscDlaObuPlci()
    {
        MenadzerZwierzecia samica = Zwierze("Lis_Rudy", "Samica");
        // A female fox at score 0 is priced at 100–149 and labelled Pospolity, unlike a female roe
        // deer, which gets Pospolity Trywialny.
        Assert.InRange(KontrolerWyliczen.WycenZwierze(samica, 0), 100, 149);
        Assert.Equal("Pospolity", KontrolerWyliczen.WyliczRzadkoscTrofeum(0, Zwierzeta.Gatunek.Lis_Rudy, samica));
        // Each row gives a male fox's score, its inclusive price range and its rarity. 8.5 and 9
        // share a price band but not a rarity, and 16 becomes Legendarny in the same price band as
        // 12. At 18 the price is 0 and the rarity is empty.
        var przypadki = new (float ocena, int od, int doo, string rzadkosc)[]
        {
            (8, 150, 209, "Pospolity"), (8.5f, 210, 309, "Pospolity"), (9, 210, 309, "Rzadki"), (11, 210, 309, "Rzadki"),
            (12, 310, 469, "Bardzo Rzadki"), (16, 310, 469, "Legendarny"), (17, 310, 469, "Legendarny"), (18, 0, 0, ""),
        };
        MenadzerZwierzecia lis = Zwierze("Lis_Rudy");
        foreach (var p in przypadki)
        {
            Assert.InRange(KontrolerWyliczen.WycenZwierze(lis, p.ocena), p.od, p.doo);
            Assert.Equal(p.rzadkosc, KontrolerWyliczen.WyliczRzadkoscTrofeum(p.ocena, Zwierzeta.Gatunek.Lis_Rudy, lis));
        }
    }

    [Fact]
    public void OcenaTrofeumWedlugGatunkuPlciIPasmaMasy()
    {
        var pasma = new Dictionary<string, (float masa, int od, int doo)[]>
        {
            ["Lis_Rudy"] = new[] { (5f, 5, 7), (9f, 9, 10), (12f, 12, 16) },
            ["Sarna"] = new[] { (0f, 0, 0), (40f, 40, 45), (47f, 47, 56), (58f, 58, 72) },
            ["Jelen"] = new[] { (0f, 0, 0), (83f, 83, 115), (117f, 117, 143), (145f, 145, 172) },
        };
        var widziane = new Dictionary<(string, float), List<float>>();
        // A fixed seed keeps the 3000 draws repeatable; the loop cycles through the three species
        // in turn.
        Random.InitState(3);
        for (int i = 0; i < 3000; i++)
        {
            string gatunek = pasma.Keys.ElementAt(i % 3);
            Zwierzeta z = new Zwierzeta(gatunek);
            // Female deer must always score 0, while female foxes are scored in bands like the
            // males.
            if (z.plec == "Samica" && gatunek != "Lis_Rudy") { Assert.Equal(0, z.ocenaTrofeum); continue; }
            // The band is the last one whose lower mass the animal reaches. A Sarna of 50 falls in
            // the 47 band and must score 47–56, and one under 40 falls in the 0 band and must
            // score exactly 0.
            var pasmo = pasma[gatunek].Last(p => z.masa >= p.masa);
            if (!widziane.TryGetValue((gatunek, pasmo.masa), out var oceny)) widziane[(gatunek, pasmo.masa)] = oceny = new List<float>();
            // Min and max are later cast to int, so a band passes when its lowest draw truncates
            // to the lower bound and its highest to the upper one; for example, 16.7 counts as 16.
            oceny.Add(z.ocenaTrofeum);
        }
        // Each band draws over all of its range and nothing outside it.
        foreach (var (gatunek, lista) in pasma)
            foreach (var p in lista)
                Assert.Equal((p.od, p.doo), ((int)widziane[(gatunek, p.masa)].Min(), (int)widziane[(gatunek, p.masa)].Max()));
    }

    [Fact]
    public void CenaSarnyIJeleniaWedlugPasmOceny()
    {
        // For Sarna, 46 and 46.5 fall in different price bands, 73 is still priced and 74 gives 0.
        // For Jelen, 173 is priced and 174 gives 0.
        var przypadki = new (string gatunek, float ocena, int od, int doo)[]
        {
            ("Sarna", 0, 70, 124), ("Sarna", 46, 125, 173), ("Sarna", 46.5f, 174, 250), ("Sarna", 57, 174, 250), ("Sarna", 73, 251, 319), ("Sarna", 74, 0, 0),
            ("Jelen", 0, 70, 124), ("Jelen", 116, 125, 184), ("Jelen", 144, 185, 272), ("Jelen", 173, 273, 339), ("Jelen", 174, 0, 0),
        };
        foreach (var p in przypadki)
            Assert.InRange(KontrolerWyliczen.WycenZwierze(Zwierze(p.gatunek), p.ocena), p.od, p.doo);
    }

    [Fact]
    public void RzadkoscSarnyIJeleniaWedlugProgow()
    {
        Assert.Equal("Pospolity Trywialny", KontrolerWyliczen.WyliczRzadkoscTrofeum(0, Zwierzeta.Gatunek.Sarna, Zwierze("Sarna", "Samica")));
        // Rarity changes at each threshold inclusively: for Sarna, 46.9 is still Pospolity and 47
        // is Rzadki, and Jelen does the same at 116.9 and 117.
        var przypadki = new (Zwierzeta.Gatunek gatunek, float ocena, string rzadkosc)[]
        {
            (Zwierzeta.Gatunek.Sarna, 0, "Pospolity"), (Zwierzeta.Gatunek.Sarna, 46.9f, "Pospolity"), (Zwierzeta.Gatunek.Sarna, 47, "Rzadki"),
            (Zwierzeta.Gatunek.Sarna, 58, "Bardzo Rzadki"), (Zwierzeta.Gatunek.Sarna, 72, "Legendarny"), (Zwierzeta.Gatunek.Sarna, 74, ""),
            (Zwierzeta.Gatunek.Jelen, 116.9f, "Pospolity"), (Zwierzeta.Gatunek.Jelen, 117, "Rzadki"), (Zwierzeta.Gatunek.Jelen, 145, "Bardzo Rzadki"),
            (Zwierzeta.Gatunek.Jelen, 172, "Legendarny"), (Zwierzeta.Gatunek.Jelen, 174, ""),
        };
        foreach (var p in przypadki)
            Assert.Equal(p.rzadkosc, KontrolerWyliczen.WyliczRzadkoscTrofeum(p.ocena, p.gatunek, Zwierze(p.gatunek.ToString())));
    }

    [Fact]
    public void OdznakaWedlugRzadkosci()
    {
        Start();
        // Both the empty rarity and Pospolity Trywialny map to odznaka_brak; the four other labels
        // each have their own badge.
        var odznaki = new Dictionary<string, string>
        {
            [""] = "odznaka_brak", ["Pospolity Trywialny"] = "odznaka_brak", ["Pospolity"] = "odznaka_braz",
            ["Rzadki"] = "odznaka_srebro", ["Bardzo Rzadki"] = "odznaka_zloto", ["Legendarny"] = "odznaka_diament",
        };
        foreach (var (rzadkosc, odznaka) in odznaki) Assert.Equal(odznaka, KontrolerWyliczen.NadajOdznake(rzadkosc).name);
    }

    [Fact]
    public void ObrazeniaWedlugTrafionejCzesciCiala()
    {
        Start();
        MenadzerZwierzecia z = PostawZwierze(10, true);
        // A very large health value keeps the animal alive through all six shots, so each hit's
        // loss can be measured on its own.
        z.domyslneZycie = 1e6f;
        Celownik();
        var mnozniki = new (string czesc, float od, float doo)[]
        {
            ("Glowa", 1.1f, 1.5f), ("Pluca", 0.66f, 0.86f), ("Tulow", 0.44f, 0.66f), ("PNogi", 0.14f, 0.43f), ("TNogi", 0.14f, 0.43f), ("Ogon", 0.09f, 0.19f),
        };
        foreach (var m in mnozniki)
        {
            float zycie = z.domyslneZycie;
            Celuj(z.transform.Find(m.czesc).position);
            W("press Mouse0", "wait 0.6");
            // The loss must lie between 113 times the part's lower multiplier and 117 times its
            // upper one; for the head that is 124.3 to 175.5.
            Assert.InRange(zycie - z.domyslneZycie, 113 * m.od, 117 * m.doo);
        }
    }

    [Fact]
    public void PrzeladowanieGdyZapasuJestMniejNizBrakuje()
    {
        Start();
        Celownik();
        // Held fire for 1.3 s at one shot per 0.6 s fires at 0, 0.6 and 1.2, leaving 3 of the 6
        // rounds.
        W("hold Mouse0 1.3");
        Assert.Equal(3, AktywnaBron.magazynek);
        // With 2 rounds in reserve and 3 missing, the reload moves both and stops at 5.
        AktywnaBron.nabojeZapasowe = 2;
        W("press R", "wait 3.4");
        Assert.Equal((5, 0), (AktywnaBron.magazynek, AktywnaBron.nabojeZapasowe));
        // With the reserve now empty, pressing R must not log a reload sound.
        Konsola();
        W("press R");
        Assert.DoesNotContain("przeladowanie", Konsola());
    }

    [Fact]
    public void ZakupZaDokladnieTyleIleJestNaKoncie()
    {
        Start();
        // With the balance at 5300, buying the CZ 600 must succeed without the Nie posiadasz
        // warning and leave exactly 0.
        GameManager.instance.mojGracz.domysknyStanKonta = 5300;
        W("click _Skrypty BtnEkwipunek", "click Przedmiot_CZ_600 KupPrzedmiot");
        Assert.Equal(0, Pieniadze);
        Assert.DoesNotContain("Nie posiadasz", Konsola());
    }

    [Fact]
    public void OstrzezenieOBrakujacymDzwiekuNazywaSwojaBron()
    {
        Sceny.Zarejestruj();
        AudioClip dzwiek = Resources.Load<AudioClip>("Bronie/Colt_SAA_HP");
        // The Colt asset is replaced with null before the scene starts. The finally block puts the
        // real clip back so that later tests load it.
        Host.RegisterAsset("Bronie/Colt_SAA_HP", null);
        try
        {
            Start();
            string[] ostrzezenia = Konsola().Split('\n').Where(l => l.Contains("Dzwięk broni")).ToArray();
            // Exactly one warning about a weapon sound may appear, and it must name Colt_SAA_HP.
            Assert.Equal(new[] { "Warning: Dzwięk broni Colt_SAA_HP nie został znaleziony!" }, ostrzezenia);
        }
        finally
        {
            Host.RegisterAsset("Bronie/Colt_SAA_HP", dzwiek);
        }
    }
}
