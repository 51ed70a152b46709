/*
 * Drives the main menu scene through its buttons and checks what each one produces: the save
 * folder, the character creator panel, the save file, the switch to the Central_Europe scene, the
 * reserves panel and the quit request. The save file stays on disk between tests, so each test
 * that depends on it deletes or writes it before starting.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Gra;

public class MenuTesty
{
    [Fact]
    public void OtwarcieGryZakladaFolderZapisuWDokumentach()
    {
        // Removing the folder first means the later assertion can only pass if the game creates
        // the folder itself.
        if (Directory.Exists(FolderZapisu)) Directory.Delete(FolderZapisu, true);
        Start(0);
        Assert.True(Directory.Exists(FolderZapisu));
    }

    [Fact]
    public void GrajBezZapisuOtwieraKreatorAZZapisemRezerwat()
    {
        File.Delete(Zapis);
        Start(0);
        W("click MenuGlowne BtnGraj");
        Assert.True(Widac("MenuGlowne/PanelKreatora"));
        // A save holding only a player name is enough for the same Graj click to skip the creator
        // and load the reserve scene.
        File.WriteAllText(Zapis, "{\"nazwaGracza\":\"Mysliwy\"}");
        W("click MenuGlowne BtnGraj");
        Assert.Equal("Central_Europe", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NickKrotszyNiz5NieJestZapisywanyDluzszyTak()
    {
        File.Delete(Zapis);
        Start(0);
        // Ala has three letters, under the five-character minimum, so the confirm is refused and
        // no save file may appear.
        W("click MenuGlowne BtnGraj", "type InpNick Ala", "click MenuGlowne BtnPotwierdz");
        Assert.Contains("Minimalna liczba znaków nazwy 5!", Konsola());
        Assert.False(File.Exists(Zapis));
        W("type InpNick Mysliwy", "click MenuGlowne BtnPotwierdz");
        Assert.Equal("{\"nazwaGracza\":\"Mysliwy\"}", File.ReadAllText(Zapis));
        Assert.Equal("Central_Europe", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RezerwatyPokazujaPanel()
    {
        Start(0);
        W("click MenuGlowne BtnRezerwaty");
        Assert.True(Widac("MenuGlowne/PanelRezerwat"));
    }

    [Fact]
    public void WyjdzKonczyGre()
    {
        Start(0);
        W("click MenuGlowne BtnWyjdz");
        Assert.True(Host.QuitRequested);
    }
}
