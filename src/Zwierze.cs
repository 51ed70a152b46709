/// <summary>
/// Record of one spawned animal; Zwierzeta fills it, taking its id from ostatnieID.
/// </summary>
public class Zwierze
{
    public static int ostatnieID = 0;
    public int id;
    public Zwierzeta zwierze;
    public string nazwa;
    public string przyjaznaNazwa;
    public float masa;
    public float ocenaTrofeum;
    public string plec;
}
