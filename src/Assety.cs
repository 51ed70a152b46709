/*
 * Holds inspector-set sprites for animal icons and trophy ratings, reachable through a static
 * instance that each Awake overwrites.
 */
using UnityEngine;

public class Assety : MonoBehaviour
{
    public static Assety instancja { get; private set; }

    public Sprite lisSprite;
    public Sprite sarnaSprite;
    public Sprite jelenSprite;

    public Sprite brakOcena;
    public Sprite brazOcena;
    public Sprite srebroOcena;
    public Sprite zlotoOcena;
    public Sprite diamentOcena;

    private void Awake()
    {
        instancja = this;
    }
}
