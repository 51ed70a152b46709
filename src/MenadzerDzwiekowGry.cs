/*
 * Plays a random forest clip on the first child's AudioSource whenever it falls silent; an empty
 * clip list makes Update throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenadzerDzwiekowGry : MonoBehaviour
{
    public List<AudioClip> dzwieki = new List<AudioClip>();

    Transform otoczenieLas;
    AudioSource lasAS;
    
    void Start()
    {
        otoczenieLas = transform.GetChild(0);
        lasAS = otoczenieLas.GetComponent<AudioSource>();
    }

    void Update()
    {
        if(!lasAS.isPlaying)
        {
            lasAS.PlayOneShot(dzwieki[Random.Range(0, dzwieki.Count)]);
        }
    }
}
