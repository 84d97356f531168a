/*
 * Boots the game from an empty or prepared data folder and follows the first menus. The EULA shows
 * until it is agreed, and agreeing writes eulaAgreed into SaveData/toc.json. The main menu's load
 * button is hidden on a fresh folder and shown when toc.json lists a save. Disagreeing keeps the
 * EULA open with an error tip and writes nothing. Quit is checked through Application.quitting.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start as host/ runs it: the player starts, the first scene's NewMMController boots the menu.</summary>
public class BootTests : GameTest
{
    [Fact]
    public void FreshDataFolder_ShowsTheEula_AgreeingKeepsIt_AndPlayOpensTheMenuWithNoLoadButton()
    {
        Boot();
        Assert.NotNull(Opened<UI_DevNews>());
        Assert.NotNull(Opened<UI_Eula>());

        Click("UIManager/UI/UI_Eula/agree");
        Assert.Null(Opened<UI_Eula>());
        Assert.Contains("\"eulaAgreed\":true", File.ReadAllText(Path.Combine(dataDir, "SaveData", "toc.json")));

        Click("UIManager/UI/UI_DevNews/play");
        Assert.Null(Opened<UI_DevNews>());
        Assert.NotNull(Opened<UI_NewMainMenu>());
        Assert.False(UI_NewMainMenu.instance.loadGameBtn.activeSelf);
    }

    [Fact]
    public void AgreedTableOfContentsWithASave_SkipsTheEula_AndTheMenuOffersToLoad()
    {
        // The folder is created before writing. Boot then reads an agreed table of contents that
        // lists one save.
        Directory.CreateDirectory(Path.Combine(dataDir, "SaveData"));
        File.WriteAllText(Path.Combine(dataDir, "SaveData", "toc.json"),
            "{\"eulaAgreed\":true,\"saveGames\":[{\"gameName\":\"gm_test\",\"latestSave\":0,\"gameDay\":3}]}");

        Boot();
        Assert.NotNull(Opened<UI_DevNews>());
        Assert.Null(Opened<UI_Eula>());

        Click("UIManager/UI/UI_DevNews/play");
        Assert.True(UI_NewMainMenu.instance.loadGameBtn.activeSelf);
    }

    [Fact]
    public void Disagreeing_KeepsTheEulaOpen_AndSavesNothing()
    {
        Boot();
        Click("UIManager/UI/UI_Eula/disagree");

        Assert.NotNull(Opened<UI_Eula>());
        Assert.NotNull(Opened<UI_ErrorTip>());
        // Nothing was agreed, so no table of contents was written.
        Assert.False(File.Exists(Path.Combine(dataDir, "SaveData", "toc.json")));
    }

    [Fact]
    public void Quit_GoesThroughThePlatform()
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        // The handler is removed before asserting, so it does not outlive this test.
        Application.quitting += onQuit;
        ToTheMenu();
        Click(MainMenuButtons + "quit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
