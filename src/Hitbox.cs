/*
 * Toggles a body between animation and ragdoll. Smierc(true) disables the CharacterController and
 * Animator, makes each listed Rigidbody dynamic with a solid collider and pushes it with an
 * impulse; false restores animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hitbox : MonoBehaviour
{
    public List<Rigidbody> ragdoll = new List<Rigidbody>();
    public bool aktywny;

    private void Awake()
    {
        // Sets the starting state from aktywny, with no push.
        Smierc(aktywny, Vector3.zero, 0);
    }

    public void Smierc(bool aktywuj, Vector3 kierunek, float sila)
    {
        GetComponent<CharacterController>().enabled = !aktywuj;

        for (int i = 0; i < ragdoll.Count; i++)
        {
            ragdoll[i].isKinematic = !aktywuj;
            ragdoll[i].GetComponent<Collider>().isTrigger = !aktywuj;
            ragdoll[i].AddForce(kierunek * sila, ForceMode.Impulse);
        }
        GetComponent<Animator>().enabled = !aktywuj;
    }
}
