// The host's loop: it starts in the menu and runs frames on the commands typed at standard input,
// printing what a player would see.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Uruchom();
        string linia;
        while (!Host.QuitRequested && (linia = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + linia);
            Wykonaj(linia);
        }
    }

    /// <summary>Registers the assets and scenes and loads scene 0, the menu.</summary>
    public static void Uruchom()
    {
        Host.QuitRequested = false;
        Sceny.Zarejestruj();
        SceneManager.LoadScene(0);
        Host.Frame();
    }

    static float Liczba(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Klatki(float sekundy)
    {
        for (int i = Math.Max(1, (int)Math.Round(sekundy / Time.deltaTime)); i > 0; i--) Host.Frame();
    }

    /// <summary>Keys joined by "+", held for the given time (at least a frame), then a frame with them released.</summary>
    static void Trzymaj(string klawisze, float sekundy)
    {
        KeyCode[] kody = klawisze.Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray();
        foreach (KeyCode k in kody) Host.SetKey(k, true);
        Klatki(sekundy);
        foreach (KeyCode k in kody) Host.SetKey(k, false);
        Host.Frame();
    }

    static string Sciezka(Transform t) => t.parent == null ? t.name : Sciezka(t.parent) + "/" + t.name;

    public static void Wykonaj(string linia)
    {
        string[] s = linia.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (s.Length == 0 ? "" : s[0])
            {
                case "": break;
                case "press": Trzymaj(s[1], 0); break;
                case "hold": Trzymaj(s[1], Liczba(s[2])); break;
                case "mouse":
                    Host.SetMouse(Liczba(s[1]), Liczba(s[2]));
                    Host.Frame();
                    Host.Frame();
                    break;
                case "wait": Klatki(Liczba(s[1])); break;
                case "type": GameObject.Find(s[1]).GetComponent<InputField>().text = s.Length > 2 ? s[2] : ""; break;
                case "click": Kliknij(s[1], s[2]); break;
                case "show": Pokaz(); break;
                case "objects":
                    foreach (GameObject go in Host.LiveObjects())
                        if (go.transform.parent == null && go.activeInHierarchy) Console.WriteLine(go.name + " " + go.transform.position);
                    break;
                default: Console.WriteLine("Nieznana komenda: " + linia); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is NullReferenceException)
        {
            Console.WriteLine("Nie da się wykonać: " + linia);
        }
    }

    /// <summary>A UI button: the public method of a component on that object, then one frame.</summary>
    static void Kliknij(string obiekt, string metoda)
    {
        GameObject go = GameObject.Find(obiekt);
        foreach (Component c in go.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethod(metoda, BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes);
            if (m == null) continue;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            Host.Frame();
            return;
        }
        Console.WriteLine("Nie da się wykonać: click " + obiekt + " " + metoda);
    }

    static void Pokaz()
    {
        foreach (GameObject go in Host.LiveObjects())
        {
            if (!go.activeInHierarchy) continue;
            if (go.GetComponent<Text>() is Text t) Console.WriteLine(Sciezka(go.transform) + ": \"" + t.text + "\"");
            if (go.GetComponent<Image>() is Image i) Console.WriteLine(Sciezka(go.transform) + ": [" + (i.sprite == null ? "" : i.sprite.name) + "]");
        }
    }
}
