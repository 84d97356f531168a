using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The main menu's New Game and Load in the running program, behind the licence check, and the saves of a
/// game in play.</summary>
public class MainMenuTests : GameTest
{
    const string Menu = "UIManager/UI/UI_NewMainMenu/buttons/";

    static void ToTheMenu(bool fresh = true)
    {
        Boot();
        if (fresh) Click("UIManager/UI/UI_Eula/agree");
        Click("UIManager/UI/UI_DevNews/play");
    }

    /// <summary>New Game from the menu, the name typed into the keyboard's field, Done.</summary>
    static void NewGame(string name)
    {
        Click(Menu + "newGame");
        Frames(40, 0.05f);
        Assert.NotNull(Opened<UI_SaveFileCreator2>());
        UI_NewOnScreenKeyboard.instance.inputField.text = name;
        Click("UIManager/UI/UI_NewOnScreenKeyboard/done");
        Frames(40, 0.05f);
    }

    static UI_MultisaveLoadGame Load()
    {
        Click(Menu + "load");
        Frames(40, 0.05f);
        return Opened<UI_MultisaveLoadGame>();
    }

    static string Row(UI_MultisaveLoadGame load, int row, string field)
    {
        return load.saves.items[row].transform.Find(field).GetComponent<TMP_Text>().text;
    }

    /// <summary>A game in play, saved by its own autosave, then the program quits and starts again.</summary>
    void PlayedAndSaved(string name)
    {
        BehindTheCheck();
        ToTheMenu();
        NewGame(name);
        Player.instance.transform.position = new Vector3(3f, 0f, 4f);
        Frames(65, 1f);
        EngineLoop.Reset();
        EngineLoop.StartPlayer();
        ToTheMenu(false);
    }

    [Fact]
    public void NewGame_NamedOnTheKeyboard_StartsAGameInPlay_WithThePlayerHudAndClock()
    {
        BehindTheCheck();
        ToTheMenu();
        NewGame("Bo");

        Assert.True(Player.HasInstance);
        Assert.Equal("Bo", InventoryManager.I().PlayerName);
        Assert.True(GameManager.I().gameRunning);
        Assert.Equal(SceneTag.playerFarm, GameManager.I().currentScene);
        Assert.NotNull(Opened<UI_GameHUD>());
        Assert.Equal("Day 1", Opened<UI_EnergyHUD>().day.text);
        float ticks = GameManager.I().ticksAsFloat;
        Frames(20, 0.5f);
        Assert.True(GameManager.I().ticksAsFloat > ticks);
    }

    [Fact]
    public void WithoutTheCheck_NewGameStopsAtTheMenu()
    {
        ToTheMenu();
        Click(Menu + "newGame");
        Frames(40, 0.05f);
        Assert.Null(Opened<UI_SaveFileCreator2>());
        Assert.False(Player.HasInstance);
    }

    [Fact]
    public void AGameSavedInPlay_IsListedByLoad_AfterANewStart_AndLoadsBackWhereItWasSaved()
    {
        PlayedAndSaved("Bo");
        var load = Load();

        Assert.Equal(("Bo", "Day 2"), (Row(load, 0, "name"), Row(load, 0, "day")));
        Click(load.saves.items[0].transform.Find("btn").gameObject);
        Frames(40, 0.05f);
        Assert.Equal(("Bo", 1, SceneTag.playerFarm), (InventoryManager.I().PlayerName, GameManager.I().day, GameManager.I().currentScene));
        Near(new Vector3(3f, 0f, 4f), Player.instance.transform.position);
        Assert.NotNull(Opened<UI_GameHUD>());
        Assert.Null(Opened<UI_MultisaveLoadGame>());
    }

    [Fact]
    public void DeletingASave_HeldToConfirm_RemovesItFromTheListAndItsFolder()
    {
        PlayedAndSaved("Bo");
        string folder = Directory.GetDirectories(Path.Combine(dataDir, "SaveData"))[0];
        var load = Load();
        var pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right };
        ExecuteEvents.Execute(load.saves.items[0].transform.Find("btn").gameObject, pointer, ExecuteEvents.pointerClickHandler);
        Frames(2, 0.05f);
        Assert.Contains("(Bo)", Opened<UI_ConfirmationDialog>().text.text);

        Click("UIManager/UI/UI_ConfirmationDialog/box/yuh");
        Assert.True(Directory.Exists(folder));
        GameObject yes = GameObject.Find("UIManager/UI/UI_ConfirmationDialog/box/yuh");
        EventSystem.current.SetSelectedGameObject(yes);
        ExecuteEvents.Execute(yes, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
        Frames(40, 0.05f);

        Assert.False(Directory.Exists(folder));
        Assert.Empty(load.saves.items);
        Assert.DoesNotContain("Bo", File.ReadAllText(Path.Combine(dataDir, OobSave.OobletsTOC.path)));
    }

    [Fact]
    public void LoadingASaveWhoseFolderIsGone_ShowsTheError_AndTheListStays()
    {
        PlayedAndSaved("Bo");
        foreach (string folder in Directory.GetDirectories(Path.Combine(dataDir, "SaveData"))) Directory.Delete(folder, true);
        var load = Load();
        Click(load.saves.items[0].transform.Find("btn").gameObject, 12);

        Assert.Equal("This file doesn't seem to exist", Opened<UI_ErrorTip>().textContainer.text);
        Assert.False(Player.HasInstance);
        Assert.NotNull(Opened<UI_MultisaveLoadGame>());
    }

    [Fact]
    public void Autosave_FirstAfterAMinute_ThenEveryThree_RetriedShortlyWhileUnsafe()
    {
        BehindTheCheck();
        ToTheMenu();
        NewGame("Bo");
        string game = Path.Combine(dataDir, "SaveData", MetaManager.I().gameName);
        Frames((int)(59f - Time.time), 1f);
        Assert.False(File.Exists(Path.Combine(game, "0.sav")));
        Frames(2, 1f);
        Assert.True(File.Exists(Path.Combine(game, "0.sav")));
        Assert.Equal("Saving...", Opened<UI_BetterLittleAlert>().message.text);

        GameManager.I().TransitionState(GameManager.GameState.dialogue);
        Frames(185, 1f);
        Assert.False(File.Exists(Path.Combine(game, "1.sav")));
        GameManager.I().GoToNormalState();
        Frames(11, 1f);
        Assert.True(File.Exists(Path.Combine(game, "1.sav")));
    }
}
