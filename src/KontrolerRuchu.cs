/*
 * Moves a first-person player with a Rigidbody. Update casts a short ray to test for ground, reads
 * keys, caps speed, picks the walk, sprint or crouch speed and sets drag; FixedUpdate then pushes
 * the body along nogiTransform's axes. On a slope the push is projected onto the slope plane and
 * gravity is turned off. A jump sets wychodzenieNachylenie until ResetSkoku, so slope handling
 * does not pull the player back down while leaving it.
 */
using UnityEngine;

public class KontrolerRuchu : MonoBehaviour
{
    MenadzerDzwiekowGracza md;
    #region zmienneStad
    public enum StadiumRuchu //stadium, w ktorym znajduje sie gracz
    {
        chodzenie,
        sprint,
        kucanie
    };

    public StadiumRuchu stadium;

    #endregion
    #region zmienneRuchu

    /// <summary>
    /// szybkoscRuchu is picked every frame by StadiumHandler and is 0 until the first grounded
    /// frame.
    /// </summary>
    float szybkoscRuchu, szybkoscChodzenia = 3.5f;
    float szybkoscBiegu = 7f;
    /// <summary>
    /// Used as Rigidbody drag while grounded; drag is 0 in the air.
    /// </summary>
    float upadek = 5;

    float silaSkoku = 6.7f;
    float cooldownSkoku = 0.25f;
    bool gotowyDoSkoku;
    /// <summary>
    /// Scales air control: walking gives 3.5 × 10 = 35 force on the ground and 14 in the air.
    /// </summary>
    float wPowietrzuMultiplier = 0.4f;

    float szybkoscKucanie = 3.5f;
    float kucanieSkalaY = 0.5f;
    float kucanieSkalaStart;

    /// <summary>
    /// The ground ray reaches 2 × 0.5 + 0.2 = 1.2 units below the centre, and the slope ray 1.3.
    /// </summary>
    float wysokoscGracza = 2;
    public LayerMask podloga;
    bool uziemiony;

    float horizontalInp, verticalInp;

    float maxKatNachylenie = 45;
    RaycastHit nachylenieHit;
    bool wychodzenieNachylenie;
    #endregion
    #region plansza
    public Transform nogiTransform;
    Rigidbody rb;
    Animator animator;

    Vector3 ruchDir;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        md = transform.Find("Audio").GetComponent<MenadzerDzwiekowGracza>();
        animator = transform.Find("TrzymaczKamery/Kamera/TrzymaczBroni").GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        rb.freezeRotation = true;
        gotowyDoSkoku = true;

        kucanieSkalaStart = transform.localScale.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Only layers in podloga count as ground; the slope ray in Nachylenie uses no mask.
        uziemiony = Physics.Raycast(transform.position, Vector3.down, wysokoscGracza * 0.5f + 0.2f, podloga);
        MojeInp();
        KontrolerSzybkosci();
        StadiumHandler();
        //drag
        if (uziemiony)
            rb.drag = upadek;
        else
            rb.drag = 0;
    }
    private void FixedUpdate()
    {
        RuchGracza();
    }
    private void MojeInp()
    {
        //Input.GetKeyDown GORE/DOL, Input.GetKey WCIAZ
        horizontalInp = Input.GetAxisRaw("Horizontal");
        verticalInp = Input.GetAxisRaw("Vertical");


        //skok
        if (Input.GetKey(KeyCode.Space) && gotowyDoSkoku && uziemiony)
        {
            gotowyDoSkoku = false;
            Skok();
            Invoke(nameof(ResetSkoku), cooldownSkoku);
        }
        //kucanie
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            transform.localScale = new Vector3(transform.localScale.x, kucanieSkalaY, transform.localScale.z);
            // The downward impulse brings the shortened body back onto the ground.
            rb.AddForce(Vector3.down * 5, ForceMode.Impulse);
        }
        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            transform.localScale = new Vector3(transform.localScale.x, kucanieSkalaStart, transform.localScale.z);
        }


    }
    private void StadiumHandler()
    {
        //animacja
        if ((Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)) && uziemiony)
            animator.SetBool("Idzie", true);
        else
            animator.SetBool("Idzie", false);

        // In the air without crouching no branch runs, so the previous speed carries over: a
        // sprint jump keeps 7.
        if (Input.GetKey(KeyCode.LeftControl))
        {
            stadium = StadiumRuchu.kucanie;
            szybkoscRuchu = szybkoscKucanie;
        }
        // Crouching takes precedence; otherwise shift on the ground sprints and the ground alone
        // walks.
        else if (Input.GetKey(KeyCode.LeftShift) && uziemiony)
        {
            stadium = StadiumRuchu.sprint;
            szybkoscRuchu = szybkoscBiegu;
        }
        else if (uziemiony)
        {
            stadium = StadiumRuchu.chodzenie;
            szybkoscRuchu = szybkoscChodzenia;
        }

        if (Input.GetKey(KeyCode.LeftShift) && stadium == StadiumRuchu.sprint && uziemiony)
            animator.SetBool("Biegnie", true);
        else
            animator.SetBool("Biegnie", false);
    }

    private void RuchGracza()
    {
        //ruch na nachylonych
        ruchDir = nogiTransform.forward * verticalInp + nogiTransform.right * horizontalInp; //ruch dir dla nogi
        // On a slope the push is doubled to a factor of 20, and an extra downward force of 80
        // while rising keeps the player against the surface.
        if (Nachylenie() && !wychodzenieNachylenie)
        {
            rb.AddForce(WezRuchDirectionNachylenia() * szybkoscRuchu * 20, ForceMode.Force);

            if (rb.velocity.y > 0)
                rb.AddForce(Vector3.down * 80, ForceMode.Force);
        }
        //ruch przy uziemieniu
        if (uziemiony)
        {
            rb.AddForce(ruchDir.normalized * szybkoscRuchu * 10, ForceMode.Force);
        }
        //ruch w powietrzu
        else if (!uziemiony)
        {
            rb.AddForce(ruchDir.normalized * szybkoscRuchu * 10 * wPowietrzuMultiplier, ForceMode.Force);
        }
        // Gravity is off on a slope, so an idle player does not slide down it.
        rb.useGravity = !Nachylenie();
    }
    private void KontrolerSzybkosci() //Gracz nie poruszy sie szybciej niz szybkoscRuchu
    {
        //szybkosc na nachylonych
        if (Nachylenie() && !wychodzenieNachylenie)
        {
            // On a slope the whole velocity is capped, since moving along it has a vertical part.
            if (rb.velocity.magnitude > szybkoscRuchu)
                rb.velocity = rb.velocity.normalized * szybkoscRuchu;
        }
        else
        {
            // On flat ground or in the air only horizontal speed is capped, keeping vertical speed
            // for jumps and falls: (6, -2, 8) at a limit of 7 becomes (4.2, -2, 5.6).
            Vector3 rowny = new Vector3(rb.velocity.x, 0, rb.velocity.z);

            if (rowny.magnitude > szybkoscRuchu)
            {
                Vector3 limitVelo = rowny.normalized * szybkoscRuchu;
                rb.velocity = new Vector3(limitVelo.x, rb.velocity.y, limitVelo.z);
            }
        }
    }
    private void Skok()
    {
        wychodzenieNachylenie = true;

        // Zeroing vertical speed first gives every jump the same height whatever the player was
        // doing.
        rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
        rb.AddForce(transform.up * silaSkoku, ForceMode.Impulse);
    }
    private void ResetSkoku()
    {
        gotowyDoSkoku = true;
        wychodzenieNachylenie = false;
    }

    private bool Nachylenie()
    {
        // Fills nachylenieHit, which WezRuchDirectionNachylenia reads, so Nachylenie must run
        // before it in the same step.
        if (Physics.Raycast(transform.position, Vector3.down, out nachylenieHit, wysokoscGracza * 0.5f + 0.3f))
        {
            float kat = Vector3.Angle(Vector3.up, nachylenieHit.normal);
            // Flat ground (angle 0) is not a slope, nor is anything steeper than maxKatNachylenie,
            // 45 degrees like Unity's own default slope limit.
            return kat < maxKatNachylenie && kat != 0;
        }
        return false;
    }
    Vector3 WezRuchDirectionNachylenia()
    {
        // Moving straight into a 30-degree slope, the forward input is tilted to run along the
        // surface instead of into it.
        return Vector3.ProjectOnPlane(ruchDir, nachylenieHit.normal);   //rzut wektora ruchu na powierzchnie nachylenia
    }
}
