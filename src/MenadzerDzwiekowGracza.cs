/*
 * Loads one shot clip and one reload clip per weapon from Resources in Awake, keyed by the weapon
 * enum. The clips are played through the player's audio source, which Start finds. Missing clips
 * are only logged as warnings and stay in the dictionaries as null.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenadzerDzwiekowGracza : MonoBehaviour
{
    public static MenadzerDzwiekowGracza instancja;

    public Dictionary<DostepnaBron, AudioClip> dzwiekiBroni = new Dictionary<DostepnaBron, AudioClip>();
    public Dictionary<DostepnaBron, AudioClip> dzwiekiReloadBroni = new Dictionary<DostepnaBron, AudioClip>();

    GraczGO graczGO;

    private void Awake()
    {
        instancja = this;

        // Bron.dostepneBronie must already be filled when Awake runs, and a repeated weapon enum
        // among its values would make Add throw.
        foreach(Bron b  in Bron.dostepneBronie.Values)
        {
            dzwiekiBroni.Add(b.Enum, Resources.Load<AudioClip>("Bronie/" + b.Enum.ToString()));
        }

        foreach (Bron b in Bron.dostepneBronie.Values)
        {
            dzwiekiReloadBroni.Add(b.Enum, Resources.Load<AudioClip>("Bronie/Reload/" + b.Enum.ToString()));
        }

        foreach (KeyValuePair<DostepnaBron, AudioClip> kvp in dzwiekiBroni)
        {
            if (kvp.Value == null)
            {
                Debug.LogWarning("Dzwięk broni " + kvp.Key.ToString() + " nie został znaleziony!");
            }
        }

        foreach (KeyValuePair<DostepnaBron, AudioClip> kvp in dzwiekiReloadBroni)
        {
            if (kvp.Value == null)
            {
                Debug.LogWarning("Dzwięk broni reload " + kvp.Key.ToString() + " nie został znaleziony!");
            }
        }
    }

    void Start()
    {
        graczGO = GameObject.Find("Gracz").GetComponent<GraczGO>();
    }

    void Update()
    {
        
    }

    public void DzwiekKrokow()
    {

    }

    public void DzwiekStrzalu()
    {
        // For automatic weapons the previous shot is stopped before the new one plays, so rapid
        // fire does not stack overlapping clips on the same source.
        if(graczGO.menadzerEkwipunku.aktywnaBron.typBroni == Bron.TypBroni.Auto)
        {
            graczGO.zrodloDzwiekuAS.Stop();
        }

        graczGO.zrodloDzwiekuAS.PlayOneShot(dzwiekiBroni[graczGO.menadzerEkwipunku.aktywnaBron.Enum]);
    }

    public void DzwiekPrzeladowania()
    {

        graczGO.zrodloDzwiekuAS.PlayOneShot(dzwiekiReloadBroni[graczGO.menadzerEkwipunku.aktywnaBron.Enum]);
    }
}
