/*
 * Holds the shop's lure catalogue as a static dictionary keyed by DostepnyWabik, built once by the
 * static constructor. Each Wabik stores its kind (sound or scent), names, price, range, timings
 * and description.
 */
using System;
using System.Collections.Generic;

public class Wabik
{
    public enum TypWabika
    {
        dzwiekowy,
        zapachowy
    }

    /// <summary>
    /// Lookups return the same Wabik object each time, so a change to it is seen by every user of
    /// that entry.
    /// </summary>
    public static Dictionary<DostepnyWabik, Wabik> dostepneWabiki;

    static Wabik()
    {
        // Arguments follow the constructor: key, kind, name, display name, price, range,
        // czasDzialania, czasUzywania, draw time, description. Every lure here therefore has range
        // 200.
        dostepneWabiki = new Dictionary<DostepnyWabik, Wabik> //MODELE W SKLEPIE
        {
            { DostepnyWabik.chrzakacz, new Wabik(DostepnyWabik.chrzakacz, TypWabika.dzwiekowy, "wabik_chrzakacz", "Chrząkacz", 450, 200, 1.2f, 2.5f, 1f, "Wabik na jelenie, przyciągnie nawet najbardziej uparte osobniki.") },
            { DostepnyWabik.bek, new Wabik(DostepnyWabik.bek, TypWabika.dzwiekowy, "wabik_bek", "Bek", 370, 200, 1.2f, 2.5f, 1f, "Wabik na jelenie, przyciągnie ciekawskie osobniki.") },
            { DostepnyWabik.pisk, new Wabik(DostepnyWabik.pisk, TypWabika.dzwiekowy, "wabik_pisk", "Pisk Koźlęcia", 290, 200, 1.2f, 2.5f, 1f, "Wabik na sarny, skutczny aż za dość.") },
        };
    }

    public DostepnyWabik Enum;
    public Wabik.TypWabika typWabika;
    public string gatunek;
    public string nazwa;
    public string przyjaznaNazwa;
    public int cena;
    public float zasieg;
    public float czasDzialania;
    public float czasUzywania;
    public float czasBraniaDoReki;
    public string opis;

    /// <summary>
    /// zasieg arrives as an int and is widened to the float field.
    /// </summary>
    public Wabik(DostepnyWabik Enum, Wabik.TypWabika typWabika, string nazwa, string przyjaznaNazwa, int cena, int zasieg, float czasDzialania, float czasUzywania, float czasBraniaDoReki, string opis)
    {
        this.Enum = Enum;
        this.typWabika = typWabika;
        this.nazwa = nazwa;
        this.przyjaznaNazwa = przyjaznaNazwa;
        this.cena = cena;
        this.zasieg = zasieg;
        this.czasDzialania = czasDzialania;
        this.czasUzywania = czasUzywania;
        this.czasBraniaDoReki = czasBraniaDoReki;
        this.opis = opis;
    }
}
