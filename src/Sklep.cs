/*
 * Shop panel with three weapon categories: rifles, short arms and shotguns, shown as children 0, 1
 * and 2 of segregator. Each category button hides whichever other category is flagged active and
 * then shows its own. Starting from the rifle tab, this keeps exactly one category flagged. The
 * remaining category buttons only log a message.
 */
using UnityEngine;

public class Sklep : MonoBehaviour
{
    /// <summary>
    /// Only the rifle flag starts true, matching child 0 as the tab visible at first; the else-if
    /// chains below assume at most one flag is true.
    /// </summary>
    bool aktywnySztucery = true;
    bool aktywnyKrotkie;
    bool aktywnyShotguny;

    enum typyPrzedmiotu { sztucer, pistolet_rewolwer, shotgun, luk, amunicja, wabik, akcesoria };

    public Transform canvasSklep;
    [SerializeField]
    Transform segregator;
    public Transform infoPanel;

    object prefabPrzedmiot;
    typyPrzedmiotu typ;

    void Start()
    {
        
    }

    public void BtnKupPrzedmiot()
    {
        
    }

    public void BtnSztucery()
    {
        if (aktywnyKrotkie)
        {
            segregator.GetChild(1).gameObject.SetActive(false);
            aktywnyKrotkie = false;
        }else if (aktywnyShotguny)
        {
            segregator.GetChild(2).gameObject.SetActive(false);
            aktywnyShotguny = false;
        }

        // Reselecting the current tab just shows it again; for example, pressing rifles twice
        // hides nothing and leaves child 0 active.
        aktywnySztucery = true;
        segregator.GetChild(0).gameObject.SetActive(aktywnySztucery);
    }
    public void BtnBronieKrotkie()
    {
        if (aktywnySztucery)
        {
            segregator.GetChild(0).gameObject.SetActive(false);
            aktywnySztucery = false;
        }
        else if (aktywnyShotguny)
        {
            segregator.GetChild(2).gameObject.SetActive(false);
            aktywnyShotguny = false;
        }

        aktywnyKrotkie = true;
        segregator.GetChild(1).gameObject.SetActive(aktywnyKrotkie);
    }
    public void BtnShotguny()
    {
        if (aktywnySztucery)
        {
            segregator.GetChild(0).gameObject.SetActive(false);
            aktywnySztucery = false;
        }
        else if (aktywnyKrotkie)
        {
            segregator.GetChild(1).gameObject.SetActive(false);
            aktywnyKrotkie = false;
        }

        aktywnyShotguny = true;
        segregator.GetChild(2).gameObject.SetActive(aktywnyShotguny);
    }
    public void BtnLuki()
    {
        Debug.Log("W trakcie pracy!");
    }
    public void BtnAmunicja()
    {
        Debug.Log("W trakcie pracy!");
    }
    public void BtnWabiki()
    {
        Debug.Log("W trakcie pracy!");
    }
    public void BtnAkcesoria()
    {
        Debug.Log("W trakcie pracy!");
    }
}
