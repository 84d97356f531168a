/*
 * Runs the whole program from its main menu. It covers a new game behind the licence check,
 * autosaving, restarting and loading, deleting a save with a held confirm, loading a save whose
 * folder is gone, autosave timing and naming on the on-screen keyboard. Load opens the save list
 * and Row reads one field of a listed save. PlayedAndSaved starts a game, runs the player's
 * actions and waits past the first autosave. It then restarts the engine loop, so the next steps
 * see only what reached disk.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The main menu's New Game and Load in the running program, behind the licence check, and the saves of a
/// game in play.</summary>
public class MainMenuTests : GameTest
{
    static UI_MultisaveLoadGame Load()
    {
        Click(MainMenuButtons + "load");
        // Forty frames of 0.05 seconds give the menu two seconds of play time to open the save
        // list.
        Frames(40, 0.05f);
        return Opened<UI_MultisaveLoadGame>();
    }

    static string Row(UI_MultisaveLoadGame load, int row, string field)
    {
        // Each field of a row is a child object named for it, such as "name", "day" or "btn".
        return load.saves.items[row].transform.Find(field).GetComponent<TMP_Text>().text;
    }

    /// <summary>A game in play (and what the player did in it), saved by its own autosave, then the program quits and
    /// starts again.</summary>
    void PlayedAndSaved(string name, System.Action played = null)
    {
        InPlay(name);
        Player.instance.transform.position = new Vector3(3f, 0f, 4f);
        played?.Invoke();
        // Sixty-five one-second frames take play past the first autosave, which the autosave test
        // places just after sixty seconds.
        Frames(65, 1f);
        // Reset then StartPlayer starts the program afresh, so anything left unsaved is lost
        // before the load.
        EngineLoop.Reset();
        EngineLoop.StartPlayer();
        ToTheMenu(false);
    }

    [Fact]
    public void NewGame_NamedOnTheKeyboard_StartsAGameInPlay_WithThePlayerHudAndClock()
    {
        InPlay("Bo");

        Assert.True(Player.HasInstance);
        Assert.Equal("Bo", InventoryManager.I().PlayerName);
        Assert.True(GameManager.I().gameRunning);
        Assert.Equal(SceneTag.playerFarm, GameManager.I().currentScene);
        Assert.NotNull(Opened<UI_GameHUD>());
        Assert.Equal("Day 1", Opened<UI_EnergyHUD>().day.text);
        // Ticks read now must have grown after ten seconds of frames, so the clock runs in play.
        float ticks = GameManager.I().ticksAsFloat;
        Frames(20, 0.5f);
        Assert.True(GameManager.I().ticksAsFloat > ticks);
    }

    [Fact]
    public void WithoutTheCheck_NewGameStopsAtTheMenu()
    {
        // Without BehindTheCheck the licence check stays unpassed, so New Game opens no save
        // creator and spawns no player.
        ToTheMenu();
        Click(MainMenuButtons + "newGame");
        Frames(40, 0.05f);
        Assert.Null(Opened<UI_SaveFileCreator2>());
        Assert.False(Player.HasInstance);
    }

    [Fact]
    public void AGameSavedInPlay_IsListedByLoad_AfterANewStart_AndLoadsBackWhereItWasSaved()
    {
        PlayedAndSaved("Bo", () =>
        {
            // The bee follows the player and carries a StarWand, and the mossbun is sent to its
            // home. After loading they must come back as FollowBaby and HomeBuddy with the
            // accessory kept.
            OobletManager.I().RandomFollowBaby(true, OobletSpecies.bee, default, 5).accessories.Add((OobletAccessory)Item("StarWand"));
            OobletManager.I().OobletGoToHomeLocation(OobletManager.I().RandomFollowBaby(true, OobletSpecies.mossbun, default, 5));
            InventoryManager.I().playerInventory.Add(Item("CarootSoup"), 3);
            InventoryManager.I().wornItems.Add((WearableItem)Item("FloppyHat"));
            var tile = TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, new Vector3(2, 0, 2), true);
            // A farm tile with a seed grown 1.5 days shows that crop state survives the save,
            // fractional growth included.
            tile.status = TileStatus.farm;
            (tile.FarmData().seed, tile.FarmData().daysGrown) = ((SeedItem)Item("CarootSeed"), 1.5f);
            (QuestManager.I().cola_state, WorldManager.I().playerClubhouse) = (EventChain_Cola_A.EventState.choseClubhouse, Clubhouse.peaksnubs);
            TownProjectState.Get(TownProjects.TownProjectTag.houseFixUp0).BeDone();
            WorldEventChain.SetBool(0, true);
            (GameManager.I().ticksAsFloat, GameManager.I().timeOfDayInTicks, InventoryManager.I().currentPlayerEnergy) = (900, 900, 40);
        });
        var load = Load();

        // The list shows the day counted from one, while GameManager.day reads 0 after the load.
        Assert.Equal(("Bo", "Day 1"), (Row(load, 0, "name"), Row(load, 0, "day")));
        Click(load.saves.items[0].transform.Find("btn").gameObject);
        Frames(40, 0.05f);
        Assert.Equal(("Bo", 0, SceneTag.playerFarm), (InventoryManager.I().PlayerName, GameManager.I().day, GameManager.I().currentScene));
        // The position set before the autosave must come back after the load.
        Near(new Vector3(3f, 0f, 4f), Player.instance.transform.position);
        Assert.NotNull(Opened<UI_GameHUD>());
        Assert.Null(Opened<UI_MultisaveLoadGame>());

        OobletStats bee = OobletManager.I().playerOoblets[0].stats, mossbun = OobletManager.I().playerOoblets[1].stats;
        Assert.Equal(("Buzz", "StarWand"), (bee.moveSet.moves[0].moveObj.name, bee.accessories[0].name));
        Assert.True(bee.OC().GetComponent<FollowBaby>() && mossbun.OC().GetComponent<HomeBuddy>());
        Assert.Equal(3, InventoryManager.I().playerInventory.HowManyOfThis(Item("CarootSoup")));
        // The loaded game must also have a recipe that makes CarootSoup unlocked.
        Assert.Contains(InventoryManager.I().unlockedRecipes, r => r.outItem.itm == Item("CarootSoup"));
        var tile = TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, new Vector3(2, 0, 2), false);
        Assert.Equal((TileStatus.farm, "CarootSeed", 1.5f), (tile.status, tile.FarmData().seed.name, tile.FarmData().daysGrown));
        Assert.Equal(QuestLibrary.Get().dailyChallengesPerDay, Opened<UI_GameHUD>().dailies.lbh.uiList.items.Length);
        Assert.Equal((EventChain_Cola_A.EventState.choseClubhouse, Clubhouse.peaksnubs, true), (QuestManager.I().cola_state, WorldManager.I().playerClubhouse, WorldEventChain.GetBool(0)));
        Assert.True(TownProjectState.Get(TownProjects.TownProjectTag.houseFixUp0).IsDone());
        Assert.Equal((40f, "BobHair", "FloppyHat"), (InventoryManager.I().currentPlayerEnergy, InventoryManager.I().hair.name, InventoryManager.I().wornItems[0].name));
        // Time of day was saved at 900 ticks and keeps running through the load frames, so it must
        // land between 900 and 1000.
        Assert.InRange(GameManager.I().timeOfDayInTicks, 900, 1000);
    }

    [Fact]
    public void DeletingASave_HeldToConfirm_RemovesItFromTheListAndItsFolder()
    {
        PlayedAndSaved("Bo");
        string folder = Directory.GetDirectories(Path.Combine(dataDir, "SaveData"))[0];
        var load = Load();
        var pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right };
        // A right click on a save row asks to delete it and names the save's player, and Cancel
        // closes the dialog again.
        ExecuteEvents.Execute(load.saves.items[0].transform.Find("btn").gameObject, pointer, ExecuteEvents.pointerClickHandler);
        Frames(2, 0.05f);
        Assert.Contains("(Bo)", Opened<UI_ConfirmationDialog>().text.text);
        Press("Cancel");
        Assert.Null(Opened<UI_ConfirmationDialog>());
        ExecuteEvents.Execute(load.saves.items[0].transform.Find("btn").gameObject, pointer, ExecuteEvents.pointerClickHandler);
        Frames(2, 0.05f);

        // A plain click on yes leaves the folder in place, so the delete needs the button held
        // down. The button is selected and pressed down, then two seconds of frames pass.
        Click("UIManager/UI/UI_ConfirmationDialog/box/yuh");
        Assert.True(Directory.Exists(folder));
        GameObject yes = GameObject.Find("UIManager/UI/UI_ConfirmationDialog/box/yuh");
        EventSystem.current.SetSelectedGameObject(yes);
        ExecuteEvents.Execute(yes, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
        Frames(40, 0.05f);

        Assert.False(Directory.Exists(folder));
        Assert.Empty(load.saves.items);
        // Deleting also removes the player's name from the table-of-contents file at
        // OobSave.OobletsTOC.path.
        Assert.DoesNotContain("Bo", File.ReadAllText(Path.Combine(dataDir, OobSave.OobletsTOC.path)));
    }

    [Fact]
    public void LoadingASaveWhoseFolderIsGone_ShowsTheError_TheListStays_AndTheScreenFadesBackIn()
    {
        PlayedAndSaved("Bo");
        // The folders are removed while the list of saves still names them.
        foreach (string folder in Directory.GetDirectories(Path.Combine(dataDir, "SaveData"))) Directory.Delete(folder, true);
        var load = Load();
        Click(load.saves.items[0].transform.Find("btn").gameObject, 12);

        Assert.Equal("This file doesn't seem to exist", Opened<UI_ErrorTip>().textContainer.text);
        Assert.False(Player.HasInstance);
        Assert.NotNull(Opened<UI_MultisaveLoadGame>());
        Frames(12, 0.05f);
        // After the error the fade must clear fully within twelve frames of 0.05 seconds.
        Assert.Equal(0f, FadeInFadeOut.I().value);
    }

    [Fact]
    public void Autosave_FirstAfterAMinute_ThenEveryThree_RetriedShortlyWhileUnsafe()
    {
        InPlay("Bo");
        string game = Path.Combine(dataDir, "SaveData", MetaManager.I().gameName);
        // One-second frames run to just before 59 seconds of play time, so there is no save yet.
        // Two more frames pass sixty, and 0.sav appears with a "Saving..." alert.
        Frames((int)(59f - Time.time), 1f);
        Assert.False(File.Exists(Path.Combine(game, "0.sav")));
        Frames(2, 1f);
        Assert.True(File.Exists(Path.Combine(game, "0.sav")));
        Assert.Equal("Saving...", Opened<UI_BetterLittleAlert>().message.text);

        // No autosave is made in dialogue state: 185 seconds later, past the three-minute mark,
        // 1.sav is still missing. Back in normal state it appears within 11 seconds, so the retry
        // comes soon and not after another full interval.
        GameManager.I().TransitionState(GameManager.GameState.dialogue);
        Frames(185, 1f);
        Assert.False(File.Exists(Path.Combine(game, "1.sav")));
        GameManager.I().GoToNormalState();
        Frames(11, 1f);
        Assert.True(File.Exists(Path.Combine(game, "1.sav")));
    }

    [Fact]
    public void OnAPad_TheKeysTypeTheName_FirstLetterUpperCase()
    {
        BehindTheCheck();
        ToTheMenu();
        // With a pad the text keyboard group stays hidden and the on-screen keys do the typing.
        // The b key shows "B" because the first letter is upper case.
        PickUpAPad();
        Click(MainMenuButtons + "newGame");
        Frames(40, 0.05f);
        var keyboard = Opened<UI_NewOnScreenKeyboard>();
        Assert.False(keyboard.keyboardGrp.activeSelf);
        Assert.Equal("B", keyboard.transform.Find("keys/b/rune").GetComponent<TMP_Text>().text);
        foreach (string key in new[] { "b", "o", "space", "b", "backspace", "o" })
            Click("UIManager/UI/UI_NewOnScreenKeyboard/keys/" + key, 1);
        // b, o, space, b, backspace, o leaves "Bo o", and the key then shows lower case. Trailing
        // underscores are trimmed because they are not part of the name.
        Assert.Equal("Bo o", keyboard.outputText.text.TrimEnd('_'));
        Assert.Equal("b", keyboard.transform.Find("keys/b/rune").GetComponent<TMP_Text>().text);
        Click("UIManager/UI/UI_NewOnScreenKeyboard/done", 40);
        Assert.Equal("Bo o", InventoryManager.I().PlayerName);
        Assert.True(Player.HasInstance);
    }

    [Fact]
    public void TheKeyboardField_DropsWhatANameCannotHold_AndRefusesOneLetter()
    {
        BehindTheCheck();
        ToTheMenu();
        Click(MainMenuButtons + "newGame");
        Frames(40, 0.05f);
        var keyboard = Opened<UI_NewOnScreenKeyboard>();
        keyboard.inputField.text = "a";
        Click("UIManager/UI/UI_NewOnScreenKeyboard/done", 2);
        // A one-letter name is refused with "Too short!" and no game starts.
        Assert.Equal("Too short!", Opened<UI_ErrorTip>().textContainer.text);
        Assert.False(Player.HasInstance);

        keyboard.inputField.text = "Bé!1 x-?";
        Frames(1, 0.05f);
        // After one frame the field is filtered: the accented letter and the digit are dropped,
        // while other letters, punctuation and the space stay.
        Assert.Equal("B! x-?", keyboard.inputField.text);
        Click("UIManager/UI/UI_NewOnScreenKeyboard/done", 40);
        Assert.Equal("B! x-?", InventoryManager.I().PlayerName);
    }

    [Fact]
    public void CancellingTheName_GoesBackToTheStart()
    {
        BehindTheCheck();
        ToTheMenu();
        Click(MainMenuButtons + "newGame");
        Frames(40, 0.05f);
        Press("Cancel");
        Frames(5, 0.05f);
        Assert.Null(Opened<UI_SaveFileCreator2>());
        // Cancelling the name returns to the GameLoader scene with no player.
        Assert.Equal("GameLoader", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.False(Player.HasInstance);
    }
}
