/*
 * Holds the shop's weapon catalogue as a static dictionary keyed by DostepnaBron, built once by
 * the static constructor before first use. Each Bron stores price, magazine size, spare ammo,
 * timings, damage, recoil, penetration and type. The constructor fills the magazine and turns rate
 * of fire into seconds per shot.
 */
using System;
using System.Collections.Generic;

public class Bron
{
    public enum TypBroni
    {
        sztucer,
        bron_krotka,
        shotgun,
        luk,
        Auto
    }

    /// <summary>
    /// Lookups return the same Bron object every time, so changing its magazynek or nabojeZapasowe
    /// changes the catalogue entry for every user.
    /// </summary>
    public static Dictionary<DostepnaBron, Bron> dostepneBronie;
    
    static Bron()
    {
        // Arguments follow the constructor order: key, name, display name, price, magazine, spare
        // ammo, rof, draw time, reload time, damage, recoil, penetration, type.
        dostepneBronie = new Dictionary<DostepnaBron, Bron> //BRONIE W SKLEPIE
        {            
            { DostepnaBron.CZ_600, new Bron(DostepnaBron.CZ_600, "CZ_600", "Sztucer CZ 600", 5300, 5, 100, 100, 2f, 3.3f, 115f, 0.75f, 0.775f, Bron.TypBroni.sztucer) },
            { DostepnaBron.CZ_600_LUX, new Bron(DostepnaBron.CZ_600_LUX, "CZ_600_LUX", "Sztucer CZ 600 LUX", 5700, 5, 100, 100, 2f, 3.3f, 115f, 0.75f, 0.775f, Bron.TypBroni.sztucer) },
            { DostepnaBron.M300, new Bron(DostepnaBron.M300, "M300", "Sztucer M300", 9350, 6, 100, 100, 2f, 3.3f, 115f, 0.75f, 0.648f, Bron.TypBroni.sztucer) },

            { DostepnaBron.Colt_SAA_HP, new Bron(DostepnaBron.Colt_SAA_HP, "Colt_SAA_HP", "Rewolwer Colt SAA HP", 8400, 6, 100, 100, 3.1f, 3.2f, 235f, 0.31f, 0.834f, Bron.TypBroni.bron_krotka) },            
            { DostepnaBron.Colt_1911, new Bron(DostepnaBron.Colt_1911, "Colt_1911", "Pistolet Colt 1911", 5370, 13, 100, 100, 2.2f, 2.7f, 235f, 0.31f, 0.687f, Bron.TypBroni.bron_krotka) },

            { DostepnaBron.double_barrel, new Bron(DostepnaBron.double_barrel, "double_barrel", "Shotgun Double Barrel", 8400, 2, 100, 100, 3.1f, 3.4f, 235f, 0.31f, 0.89f, Bron.TypBroni.shotgun) },
            { DostepnaBron.Mossberg_590A1, new Bron(DostepnaBron.Mossberg_590A1, "Mossberg_590A1", "Shotgun Mossberg 590A1", 8400, 8, 100, 100, 3.3f, 4.7f, 235f, 0.31f, 0.859f, Bron.TypBroni.shotgun) },
        };
    }

    public DostepnaBron Enum;
    public Bron.TypBroni typBroni;
    public string nazwa;
    public string przyjaznaNazwa;
    public int cena;
    public int magazynek;
    public int fullMagazynek;
    public int nabojeZapasowe;    
    public int rof;//Indeks: 100 gdzie 100 = 100/min, 200 = 200/min, 50 = 50/min itd itp
    public float szybkoscStrzelania;
    public float czasBraniaDoReki;
    public float czasPrzeladowania;
    public float damage;
    public float randomOdrzut;
    public float penetracja;

    public Bron(DostepnaBron Enum, string nazwa, string przyjaznaNazwa, int cena, int fullMagazynek, int nabojeZapasowe, int rof, float czasBraniaDoReki, float czasPrzeladowania, float damage, float randomOdrzut, float penetracja, Bron.TypBroni typBroni)
    {
        this.Enum = Enum;
        this.nazwa = nazwa;
        this.przyjaznaNazwa = przyjaznaNazwa;
        this.cena = cena;
        // A new weapon starts with a full magazine, so magazynek and fullMagazynek begin equal.
        this.magazynek = fullMagazynek;
        this.fullMagazynek = fullMagazynek;
        this.nabojeZapasowe = nabojeZapasowe;
        this.rof = rof;
        // Seconds between shots: rof 100 gives 100/60 ≈ 1.67 shots a second, so 0.6 s, and rof 200
        // gives 0.3 s. Float division means rof 0 yields infinity instead of throwing.
        this.szybkoscStrzelania = 1f / (rof / 60f);
        this.czasBraniaDoReki = czasBraniaDoReki;
        this.czasPrzeladowania = czasPrzeladowania;
        this.damage = damage;
        this.randomOdrzut = randomOdrzut;
        this.penetracja = penetracja;
        this.typBroni = typBroni;
    }
}
