using UnityEngine;

/// <summary>
/// Removes its object 0.9 s after its first frame.
/// </summary>
public class Samoniszczenie : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

        Destroy(gameObject, 0.9f); // po 0.9 s coś się usunie
    }
}
