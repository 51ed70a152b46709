/*
 * Main menu buttons. Graj loads the Central_Europe scene when the save file exists and otherwise
 * opens the nick creator. The creator's confirm button writes the nick as JSON to that file before
 * loading the scene. Awake first runs ZapiszWczytaj.UzupelnienieBrakow.
 */
using Wspomagacze;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuGlowne : MonoBehaviour
{
    //PUBL
    public GameObject panelKreatora;
    public GameObject panelRezerwat;

    public InputField inpNick;

    //PRYW
    string json;

    private void Awake()
    {
        DoAwake();
    }
    void DoAwake()
    {
        ZapiszWczytaj.UzupelnienieBrakow();
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }



    public void BtnGraj()
    {
        //Sprawdzam zapis
        if (ZapiszWczytaj.KatalogZapisu("DaneGracza.txt"))
        {
            string json = ZapiszWczytaj.WczytajDane("DaneGracza.txt");
            if (json != null)
            {
                var obiekt = JsonUtility.FromJson<ZapiszObj>(json);
                var nazwaGracza = obiekt.nazwaGracza;
            }
            WczytajRezerwat();

        } else
        {
            UruchomKreator();
        }
    }

    void UruchomKreator()
    {
        panelKreatora.SetActive(true);
    }

    void WczytajRezerwat()
    {
        SceneManager.LoadScene("Central_Europe");
    }

    public void BtnPotwierdz()
    {
        // A nick shorter than five characters only prints a message and keeps the creator open.
        // For example, a three-letter nick writes nothing, while five or more characters save the
        // nick and start the reserve.
        if (inpNick.text.Length >= 5)
        {
            
            string nick = inpNick.text;

            ZapiszObj obj = new ZapiszObj()
            {
                nazwaGracza = nick
            };

            json = JsonUtility.ToJson(obj);

            // Overwrites the same file BtnGraj checks, so the next Graj press skips the creator
            // and goes straight to the scene.
            ZapiszWczytaj.NadpiszDane("DaneGracza.txt", json);

            WczytajRezerwat();
        }
        else
        {
            print("Minimalna liczba znaków nazwy 5!");
        }
    }

    public void BtnRezerwaty()
    {
        panelRezerwat.SetActive(true);
    }

    public void BtnWyjdz()
    {
        Application.Quit();
    }
}
