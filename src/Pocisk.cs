using UnityEngine;

/// <summary>
/// Bullet is removed 5 s after spawning or on its first hit, whichever comes first.
/// </summary>
public class Pocisk : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

        Destroy(gameObject, 5f);
    }

    void OnCollisionEnter(Collision collision)
    {
        Destroy(gameObject);
    }
}
