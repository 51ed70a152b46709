/*
 * Tracks one animal's health, its death and its collection by the player. Start builds a Zwierzeta
 * from the GameObject's name and fills health. Once health reaches zero, Update renames the
 * object, spawns blood and enables the BoxCollider trigger. The trigger callbacks arm collection
 * while the player stands inside, and pressing E then hands the animal and trafienia to
 * GameManager and removes the blood.
 */
using UnityEngine;

public class MenadzerZwierzecia : MonoBehaviour
{
    public Hitbox hitbox;
    float maxZycie = 100;
    public float domyslneZycie = 0;
    public string nazwaZwierzecia;
    public Zwierzeta zwierze;
    bool zabite = false;
    bool odbieranie;
    bool moznaOdebrac;
    public string trafienia;
    BoxCollider box;

    [SerializeField]
    GameObject krewPrefab;

    void Start()
    {        
        zwierze = new Zwierzeta(gameObject.name);
        nazwaZwierzecia = zwierze.nazwa;
        hitbox = GetComponent<Hitbox>();
        box = GetComponent<BoxCollider>();
        // The trigger stays off while the animal lives, so the player can only step into it after
        // death.
        box.enabled = false;
        domyslneZycie = maxZycie;
    }

    void Update()
    {
        // zabite makes the death step run once, even though health stays at or below zero on later
        // frames.
        if (domyslneZycie <= 0 && zabite == false)
        {
            zabite = true;
            gameObject.name = "Ofiara_" + zwierze.id;
            GameObject krew = Instantiate(krewPrefab, gameObject.transform.position + new Vector3(0, 0, -0.02f), Quaternion.LookRotation(-transform.up));
            // The name must match the Find in the collection step below.
            krew.name = string.Format("Krew_Ofiara_{0}", zwierze.id);
            box.enabled = true;
        }
        if (zabite && moznaOdebrac && Input.GetKeyDown(KeyCode.E))
        {
            moznaOdebrac = false;
            // The animal collected here is the one that Zatwierdź rewards and removes.
            GameManager.instance.ofiara = this;
            GameManager.instance.kontrolerGUI.ikonkaInterakcji.gameObject.SetActive(false);
            GameManager.instance.Odbieranie(this, trafienia);
            GameManager.instance.CanvasOdbiory.SetActive(true);
            GameManager.instance.odbieranieZwierza = odbieranie;
            odbieranie = false;
            Destroy(GameObject.Find(string.Format("Krew_Ofiara_{0}", zwierze.id)));
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any collider entering clears the flag, so a non-player collider arriving after the
        // player disarms collection.
        moznaOdebrac = false;

        if (other.transform.tag == "Player")
        {
            odbieranie = true;
            moznaOdebrac = true;
            GameManager.instance.kontrolerGUI.ikonkaInterakcji.gameObject.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Walking off the kill ends the chance to collect it until the player walks in again.
        if (other.transform.tag == "Player")
        {
            odbieranie = false;
            moznaOdebrac = false;
            GameManager.instance.kontrolerGUI.ikonkaInterakcji.gameObject.SetActive(false);
        }
    }
}
