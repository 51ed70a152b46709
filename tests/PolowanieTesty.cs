using System.Linq;
using UnityEngine;
using Xunit;
using static Gra;

public class PolowanieTesty
{
    [Fact]
    public void Job12i14_ZabiteZwierzeOdbieraSieZaPieniadze()
    {
        Start();
        MenadzerZwierzecia z = PostawZwierze(12);
        Celownik();
        Celuj(z.transform.Find("Glowa").position);
        W("hold Mouse0 0.02");
        Assert.StartsWith("Ofiara_", z.name);
        Assert.True(Widac("Krew_Ofiara_" + z.zwierze.id));
        W("wait 1", "hold W 3");
        Assert.True(Widac("CanvasHUD/IkonkaInterakcji"));
        W("press E");
        Assert.True(Widac("CanvasOdbiory"));
        Assert.Equal("Trafienie w: Głowa", Tekst("CanvasOdbiory/Trafienie"));
        int przed = Pieniadze;
        W("click _Skrypty BtnZatwierdzOdbior");
        Assert.True(Pieniadze > przed);
        Assert.False(Widac("CanvasOdbiory"));
        System.Console.Error.WriteLine(Konsola());
    }
}
