/*
 * Gathers the player's movement, camera, equipment, shooting and audio components in Start so
 * other scripts reach them through one object. It also loads the muzzle-flash and flying-bullet
 * prefabs from Resources into static fields shared by every instance.
 */
using UnityEngine;

public class GraczGO : MonoBehaviour
{
    public KontrolerRuchu kontrolerRuchu;
    public KontrolerKamery kontrolerKamery;
    public Camera kameraGracz;
    public GameObject graczGO;
    public MenadzerEkwipunku menadzerEkwipunku;
    public Strzelanie strzelanie;
    public Transform wystrzalPoz;
    public AudioSource zrodloDzwiekuAS;
    public AudioSource krokiAS;


    public static GameObject muzzleFlashPrefab;
    public static GameObject lecacyPociskPrefab;

    void Start()
    {
        graczGO = gameObject;
        kontrolerRuchu = GetComponent<KontrolerRuchu>();
        // The camera controller must sit on the first child of the player's first child, and the
        // Camera on that same object.
        kontrolerKamery = transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<KontrolerKamery>();
        kameraGracz = kontrolerKamery.GetComponent<Camera>();
        menadzerEkwipunku = GetComponent<MenadzerEkwipunku>();
        strzelanie = GetComponent<Strzelanie>();
        zrodloDzwiekuAS = transform.Find("Audio/ZrodloDzwieku").GetComponent<AudioSource>();
        krokiAS = transform.Find("Audio/Kroki").GetComponent<AudioSource>();

        muzzleFlashPrefab = Resources.Load<GameObject>("Efekty/WystrzalBroni/Wystrzal");
        lecacyPociskPrefab = Resources.Load<GameObject>("Efekty/WystrzalBroni/LecacyPocisk");
    }
}
