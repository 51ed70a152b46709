/*
 * Holds the player's name, experience and money; Start copies the private starting values, 0
 * experience and 250 money, into the public fields other scripts read and change.
 */
using UnityEngine;

public class Gracz : MonoBehaviour
{
    public static Gracz mojGracz;
    public GraczGO graczGO;
    public string nazwaGracza;

    /*Punkty*/
    float punktyDoswiadczenia=0;
    public float domyslnePktPoziomDoświadczenia;
    int poziomDoświadczenia;

    /*Portfel*/
    int stanKonta = 250;
    public int domysknyStanKonta;

    // Start is called before the first frame update
    void Start()
    {
        graczGO = GetComponent<GraczGO>();
        UstawDane();
    }

    void UstawDane()
    {
        domyslnePktPoziomDoświadczenia = punktyDoswiadczenia;
        domysknyStanKonta = stanKonta;
    }
    
}
