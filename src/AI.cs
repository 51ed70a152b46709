/*
 * Makes the animal flee from the object named "Gracz". Each frame, while its MenadzerZwierzecia
 * health is above zero and the player is within 5 units (squared distance under 25), the
 * NavMeshAgent is sent away from the player.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AI : MonoBehaviour
{
    MenadzerZwierzecia menadzer;
    NavMeshAgent agent;
    GameObject Gracz;

    enum SarnaStadium
    {
        idle = 1,
        rozgladanie = 2,
        jedze_picie = 3,
        lezenie = 4,
        chodzenie = 5,
        klus = 6,
        bieg = 7,
    }

    float szybkoscKlusu = 5f;

    void Start()
    {
        menadzer = GetComponent<MenadzerZwierzecia>();
        agent = GetComponent<NavMeshAgent>();
        Gracz = GameObject.Find("Gracz");
        agent.speed = szybkoscKlusu;
    }

    void Update()
    {
        if (menadzer.domyslneZycie <= 0) return;

        if ((transform.position - Gracz.transform.position).sqrMagnitude < 25f)
        {
            Vector3 wektorGraczaOdSarny = transform.position - Gracz.transform.position;
            // The target mirrors the player through the animal: if the player is 3 units west, the
            // target is 3 units east.
            Vector3 docelowaPozycja = transform.position + wektorGraczaOdSarny;
            agent.SetDestination(docelowaPozycja);
        }
    }
}
