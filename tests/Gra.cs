using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game keeps static state, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes with the commands a player types, and reads what the player sees.</summary>
static class Gra
{
    static readonly StringWriter konsola = new StringWriter();
    public static string FolderZapisu;

    [ModuleInitializer]
    internal static void Przygotuj()
    {
        // The save goes to a documents folder of the tests' own.
        string dom = Path.Combine(Path.GetTempPath(), "hunters-testy-" + Environment.ProcessId);
        // The save folder is there from the start, as it is after the game's first start.
        FolderZapisu = Path.Combine(dom, "Documents", "Hunters");
        Directory.CreateDirectory(FolderZapisu);
        Environment.SetEnvironmentVariable("HOME", dom);
        Console.SetOut(konsola);
        amunicja = Bron.dostepneBronie.ToDictionary(p => p.Key, p => (p.Value.magazynek, p.Value.nabojeZapasowe));
    }

    static System.Collections.Generic.Dictionary<DostepnaBron, (int, int)> amunicja;

    public static string Zapis => Path.Combine(FolderZapisu, "DaneGracza.txt");

    /// <summary>Starts the game in the menu; scene 1 then loads the reserve.</summary>
    public static void Start(int scena = 1, int ziarno = 1)
    {
        // A fresh game: the gun catalogue is static and would keep the last test's ammunition.
        foreach (Bron b in Bron.dostepneBronie.Values) (b.magazynek, b.nabojeZapasowe) = amunicja[b.Enum];
        UnityEngine.Random.InitState(ziarno);
        Program.Uruchom();
        konsola.GetStringBuilder().Clear();
        if (scena == 1) { SceneManager.LoadScene(1); Host.Frame(); Host.Frame(); }
    }

    public static void W(params string[] komendy)
    {
        foreach (string k in komendy) Program.Wykonaj(k);
    }

    /// <summary>What the console has shown since the last call.</summary>
    public static string Konsola()
    {
        string s = konsola.ToString();
        konsola.GetStringBuilder().Clear();
        return s;
    }

    public static GameObject O(string sciezka) => GameObject.Find(sciezka);
    public static string Tekst(string sciezka) => O(sciezka).GetComponent<Text>().text;
    public static bool Widac(string sciezka) => O(sciezka) != null;
    public static int Pieniadze => GameManager.instance.mojGracz.domysknyStanKonta;
    public static GameObject Mysliwy => O("Gracz");
    public static Bron AktywnaBron => GameManager.instance.mojGraczGO.menadzerEkwipunku.aktywnaBron;

    public static MenadzerZwierzecia[] Zwierzeta() => UnityEngine.Object.FindObjectsOfType<MenadzerZwierzecia>();

    /// <summary>Puts the first animal (facing +z) this far in front of the hunter, or to his right, and lets it stand.</summary>
    public static MenadzerZwierzecia PostawZwierze(float odleglosc, bool zBoku = false)
    {
        MenadzerZwierzecia z = Zwierzeta().First();
        z.transform.position = Mysliwy.transform.position + (zBoku ? Vector3.right : Vector3.forward) * odleglosc;
        Host.Frame();
        return z;
    }

    /// <summary>Turns the camera onto a point with the mouse (8 degrees a unit).</summary>
    public static void Celuj(Vector3 cel)
    {
        Transform kamera = O("Gracz/TrzymaczKamery/Kamera").transform;
        Vector3 f = kamera.forward, d = (cel - kamera.position).normalized;
        float yaw = Kat(Math.Atan2(d.x, d.z) - Math.Atan2(f.x, f.z));
        float pitch = Kat(Math.Asin(f.y) - Math.Asin(d.y));
        W(FormattableString.Invariant($"mouse {yaw / 8} {-pitch / 8}"));
    }

    static float Kat(double radiany) => (float)(radiany * 180 / Math.PI);

    /// <summary>Main gun out and scoped, ready to fire.</summary>
    public static void Celownik()
    {
        W("press Alpha1", "press Mouse1", "wait 0.5");
    }
}
