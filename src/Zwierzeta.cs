/*
 * Describes species and creates animals. Each Zwierzeta rolls a mass, sex and trophy score for one
 * species and registers a matching Zwierze record, with a fresh id, in the shared
 * listaZwierzatWgrze. The string constructor takes a species name; the Gatunek constructor also
 * loads the species prefab from Resources and places it at a random point. WyliczOcene turns mass
 * into a score for males, and for foxes of either sex.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using System;

public class Zwierzeta
{
    /// <summary>
    /// Each constructor call appends its species, so a species appears once per animal created.
    /// </summary>
    public static List<Gatunek> listaGatunkow = new List<Gatunek>();

    public enum Gatunek
    {
        Lis_Rudy, Sarna, Jelen, Won
    }

    public enum Klasa
    {
        zwierzyna_gruba, zwierzyna_drobna
    }

    public static List<Zwierze> listaZwierzatWgrze = new List<Zwierze>();
    /// <summary>
    /// SpawnujZwierze reads templates here by species and throws KeyNotFoundException if the
    /// species has no entry.
    /// </summary>
    public static Dictionary<Zwierzeta.Gatunek, Zwierzeta> zwierzetaWgrze = new Dictionary<Gatunek, Zwierzeta>();

    public int id;
    public Zwierzeta.Gatunek gatunek;
    public Zwierzeta.Klasa klasa;
    string[] Plec = { "Samiec", "Samica" };

    public string plec;
    public string nazwa;
    public string przyjaznaNazwa;
    public float masa;
    public float ocenaTrofeum;
    public Sprite ikonka;    
    
    /// <summary>
    /// A linear search that returns the first record with that id, or null after logging a warning.
    /// </summary>
    public static Zwierze ZnajdzZwierzePoID(int id)
    {
        for (int i = 0; i < listaZwierzatWgrze.Count; i++)
        {
            if (listaZwierzatWgrze[i].id == id)
            {
                return listaZwierzatWgrze[i];
            }
        }
        Debug.LogWarning("Nie znaleziono zwierząt!");
        return null;
    }

    /// <summary>
    /// With the default -1, a full new animal is built and spawned. Any other value copies a
    /// species template into a new record with a fresh id, and the passed value itself is not
    /// stored. That branch copies no mass, sex or score, and writes gatunek onto the shared
    /// template.
    /// </summary>
    public void SpawnujZwierze(Gatunek gatunek, int idZwierzecia=-1)
    {
        if(idZwierzecia != -1)
        {
            Zwierze zwierzeSpawnowane = new Zwierze();
            Zwierzeta z = zwierzetaWgrze[gatunek];
            zwierzeSpawnowane.zwierze = z;
            zwierzeSpawnowane.id = Zwierze.ostatnieID++;
            zwierzeSpawnowane.nazwa = z.nazwa;
            zwierzeSpawnowane.przyjaznaNazwa = z.przyjaznaNazwa;
            zwierzeSpawnowane.zwierze.gatunek = gatunek;
            listaZwierzatWgrze.Add(zwierzeSpawnowane);
        }
        else
        {
            // The new Zwierzeta's constructor adds the animal's one record, with its id, mass, sex
            // and score.
            new Zwierzeta(gatunek);
        }
    }

    /// <summary>
    /// Only "Lis_Rudy", "Sarna" and "Jelen" set a species. Other names leave gatunek at Lis_Rudy
    /// and mass at 0 and add nothing to listaGatunkow, though a record is still created. The Jelen
    /// branch sets no klasa, so it keeps zwierzyna_gruba, the first enum value.
    /// </summary>
    public Zwierzeta(string nazwa)
    {
        if (nazwa == "Lis_Rudy")
        {
            this.nazwa = nazwa;
            this.przyjaznaNazwa = "Lis Rudy";
            // Integer Random.Range excludes the maximum, so mass is a whole number from 5 to 19.
            // Roe deer get 30 to 59 and red deer 69 to 149.
            this.masa = Random.Range(5, 20);
            gatunek = Gatunek.Lis_Rudy;
            listaGatunkow.Add(Gatunek.Lis_Rudy);
            klasa = Klasa.zwierzyna_drobna;
        }

        if (nazwa == "Sarna")
        {
            this.nazwa = nazwa;
            this.przyjaznaNazwa = "Sarna";
            this.masa = Random.Range(30, 60);
            gatunek = Gatunek.Sarna;
            listaGatunkow.Add(Gatunek.Sarna);
            klasa = Klasa.zwierzyna_gruba;
        }

        if (nazwa == "Jelen")
        {
            this.nazwa = nazwa;
            this.przyjaznaNazwa = "Jeleń";
            this.gatunek = Gatunek.Jelen;
            listaGatunkow.Add(Gatunek.Jelen);
            this.masa = Random.Range(69, 150);
        }
        this.plec = LosujPlec(Plec);        
        this.ocenaTrofeum = WyliczOcene(plec, this.gatunek, masa);

        Zwierze zwierzakSpawnowany = new Zwierze();
        zwierzakSpawnowany.zwierze = this;
        // Post-increment gives this record the current counter and moves the counter on, so the
        // first animal gets id 0.
        zwierzakSpawnowany.id = Zwierze.ostatnieID++;
        this.id = zwierzakSpawnowany.id;
        zwierzakSpawnowany.nazwa = this.nazwa;
        zwierzakSpawnowany.przyjaznaNazwa = this.przyjaznaNazwa;
        zwierzakSpawnowany.masa = this.masa;
        zwierzakSpawnowany.plec = this.plec;
        zwierzakSpawnowany.ocenaTrofeum = this.ocenaTrofeum;
        listaZwierzatWgrze.Add(zwierzakSpawnowany);
    }

    public Zwierzeta(Gatunek gatunek)
    {
        if (gatunek == Gatunek.Lis_Rudy)
        {
            this.nazwa = "Lis_Rudy";
            this.przyjaznaNazwa = "Lis Rudy";
            this.masa = Random.Range(5, 20);
            this.klasa = Klasa.zwierzyna_drobna;
        }

        if (gatunek == Gatunek.Sarna)
        {
            this.nazwa = "Sarna";
            this.przyjaznaNazwa = "Sarna";
            this.masa = Random.Range(30, 60);
            this.klasa = Klasa.zwierzyna_gruba;
        }

        if (gatunek == Gatunek.Jelen)
        {
            this.nazwa = "Jelen";
            this.przyjaznaNazwa = "Jeleń";
            this.masa = Random.Range(69, 150);
            this.klasa = Klasa.zwierzyna_gruba;
        }
        this.plec = LosujPlec(Plec);

        this.gatunek = gatunek;
        listaGatunkow.Add(gatunek);
        // The prefab is loaded by species name, for example "Zwierzeta/Sarna".
        UnityEngine.Object zwierze = Resources.Load("Zwierzeta/" + this.nazwa);
        // Integer ranges give x and z from 10 to 849 and a height from 1 to 6.
        Vector3 randomPosition = new Vector3(Random.Range(10, 850), Random.Range(1, 7), Random.Range(10, 850));
        GameObject stworzonyZwierzak = (GameObject)GameObject.Instantiate(zwierze, randomPosition, Quaternion.identity);
        // If the prefab carries MenadzerZwierzecia, its Start passes this name to the string
        // constructor, so the name decides the species rebuilt there.
        stworzonyZwierzak.transform.name = this.nazwa;

        this.ocenaTrofeum = WyliczOcene(plec, gatunek, masa);
        Zwierze zwierzakSpawnowany = new Zwierze();
        zwierzakSpawnowany.zwierze = this;
        zwierzakSpawnowany.id = Zwierze.ostatnieID++;
        zwierzakSpawnowany.nazwa = this.nazwa;
        zwierzakSpawnowany.przyjaznaNazwa = this.przyjaznaNazwa;
        zwierzakSpawnowany.masa = this.masa;
        zwierzakSpawnowany.plec = this.plec;
        zwierzakSpawnowany.ocenaTrofeum = this.ocenaTrofeum;
        listaZwierzatWgrze.Add(zwierzakSpawnowany);
    }

    string LosujPlec(string[] Plec)
    {
        // With two entries, Range(0, 2) returns 0 or 1, so each sex is equally likely.
        return Plec[UnityEngine.Random.Range(0, Plec.Length)];
    }

    /// <summary>
    /// Won and any other species not listed fall back to the fox sprite.
    /// </summary>
    public static Sprite WezIkonkeZwierzecia(Zwierzeta.Gatunek gatunekZwierzecia)
    {
        switch (gatunekZwierzecia)
        {
            case Zwierzeta.Gatunek.Lis_Rudy:
                return Assety.instancja.lisSprite;
            case Zwierzeta.Gatunek.Sarna:
                return Assety.instancja.sarnaSprite;
            case Zwierzeta.Gatunek.Jelen:
                return Assety.instancja.jelenSprite;
        }
        return Assety.instancja.lisSprite;
    }

    private float WyliczOcene(string plec, Gatunek gatunek, float waga)
    {
        float ocena = 0;

        // Females of roe and red deer score 0; foxes score whatever their sex.
        if (plec != "Samiec" && gatunek != Gatunek.Lis_Rudy)
        {
            ocena = 0;
            return ocena;
        }

        switch (gatunek)
        {
            case Gatunek.Lis_Rudy:
                // Masses are whole numbers, so these bands cover every fox: mass 10 falls in the 9
                // to 11 band and scores 9 or 10.
                if (waga >= 5 && waga < 9)
                {
                    ocena = Random.Range(5, 8);
                }
                else if (waga >= 9 && waga < 12)
                {
                    ocena = Random.Range(9, 11);
                }
                else if (waga >= 12)
                {
                    ocena = Random.Range(12, 17);
                }
                break;
            case Gatunek.Sarna:
                // For example, a roe buck of mass 50 scores 47 to 56, and bucks under 40 score 0.
                if (waga >= 40 && waga < 47)
                {
                    ocena = Random.Range(40, 46);
                }
                else if (waga >= 47 && waga < 58)
                {
                    ocena = Random.Range(47, 57);
                }
                else if (waga >= 58)
                {
                    ocena = Random.Range(58, 73);
                }
                if (waga < 40)
                {
                    ocena = 0;
                }
                break;
            case Gatunek.Jelen:
                // Stags of mass 69 to 82 score 0, one of mass 120 scores 117 to 143, and mass 145
                // to 149 gives 145 to 172.
                if (waga >= 83 && waga < 117)
                {
                    ocena = Random.Range(83, 116);
                }
                else if (waga >= 117 && waga < 145)
                {
                    ocena = Random.Range(117, 144);
                }
                else if (waga >= 145)
                {
                    ocena = Random.Range(145, 173);
                }
                if (waga < 83)
                {
                    ocena = 0;
                }
                break;
        }

        return ocena;
    }
}
