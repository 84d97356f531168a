/*
 * Drives the running game through small details of play. Each test sets up a scene or state, lets
 * frames pass, and then checks a transform path, a UI text, a quest counter or a tooltip. The two
 * helpers here are shared by the tests: Me gives the player's transform, and Text reads the TMP
 * text of a named child in a list row.
 */
using UnityEngine;
using Xunit;

/// <summary>In play: the player's model and its drum, a pad at the menu, the HUD's challenges, the cooking
/// panel's ingredients, a talk that a quest counts, the prompts that follow the clock and the pad.</summary>
public class PlayDetailsTests : GameTest
{
    static Transform Me => Player.instance.transform;

    /// <summary>
    /// If the row has no child of that name, Find returns null and the GetComponent call throws,
    /// which fails the test rather than returning an empty text.
    /// </summary>
    static string Text(Transform row, string child) => row.Find(child).GetComponent<TMPro.TMP_Text>().text;

    [Fact]
    public void ThePlayersModel_WearsTheHairOnItsHead_AndTheDrumOnItsSpine()
    {
        InPlay();
        Playing();
        Assert.NotNull(Me.Find("allPieces/Spine/Head/playerCreator_hair"));
        var drummer = new GameObject("drummer");
        // The object stays inactive while the drum mesh is assigned. Unity defers the component's
        // Awake until the object is activated, so it runs with the mesh already set, and the drum
        // is then expected under the player's spine.
        drummer.SetActive(false);
        drummer.AddComponent<MusicalInstrument>().drumMesh = Blank<Mesh>("drumMesh");
        drummer.SetActive(true);
        Assert.NotNull(Me.Find("allPieces/Spine/drumMesh"));
    }

    [Fact]
    public void APadPluggedInAtStart_AtTheMenuOfAReturningPlayer_IsOfferedTheControls()
    {
        // A save index is written before the menu loads, with the EULA agreed and one saved game
        // listed, so the menu opens for a returning player.
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dataDir, "SaveData"));
        System.IO.File.WriteAllText(System.IO.Path.Combine(dataDir, "SaveData", "toc.json"), "{\"eulaAgreed\":true,\"saveGames\":[{\"gameName\":\"gm_test\",\"latestSave\":0}]}");
        Rewired.Joystick pad = Rewired.ReInput.controllers.AddJoystick("pad");
        ToTheMenu(false);
        // The button press on the added joystick is what should raise the gamepad offer, whose
        // text is compared to the settings' alert.
        Rewired.ReInput.players.GetPlayer(0).SetButton("ArcadeButton1", true, pad);
        Frames(40, 0.1f);
        Assert.Equal(UI_Settings.gamepadAlert.ToString(), Opened<UI_ConfirmationDialog>().text.text);
    }

    [Fact]
    public void TheHudsChallenges_FollowTheirProgress_AndTheNewDay()
    {
        InPlay();
        string Progress() => Text(Opened<UI_GameHUD>().dailies.lbh.uiList.items[0].transform, "progress");
        SubQuest step = QuestManager.I().dailyChallenges[0].quest.SubQuests()[0];
        Stats.Statistics.I().Log(step.statActionIfApplicable, 1, step.item, 0);
        Assert.Equal("1/1", Progress());
        // Setting the clock one tick before morning lets the night end during the next frames.
        // Both summaries must be dismissed before the HUD lists the new day's challenge, which is
        // expected to be back at 0/1.
        GameManager.I().ticksAsFloat = GameManager.morningTick - 1;
        Frames(80);
        Click("UIManager/UI/UI_DaySummary/done");
        Click("UIManager/UI/UI_OobletSummary/done");
        Assert.Equal("0/1", Progress());
    }

    [Fact]
    public void TheCookingPanel_ShowsEachIngredient()
    {
        InPlay();
        Playing();
        Resources.Load<CraftingRecipe>("Recipes/CarootSoupRecipe").Unlock();
        FurnitureAhead("Hotplate", SceneTag.playerHouse);
        Press("Context1");
        Frames(10, 0.05f);
        var ingredients = Opened<UI_Processor>().recipes.uiList.items[0].transform.Find("ingredients").GetComponent<UI_List>().items;
        // Row index 1 of the recipe's ingredient list is expected to be the Clothplant, with a
        // count of one.
        Assert.Equal("Clothplant x1", Text(ingredients[1].transform, "desc"));
    }

    [Fact]
    public void TalkingToMelda_CountsForTheStepOfTalkingToHer()
    {
        InPlay();
        Playing();
        QuestStatus quest = QuestManager.I().BeginQuest(Resources.Load<QuestData>("Quests/SettleIn"));
        NewCutsceneSystem.StaticGO(Resources.Load<CutsceneTemplate>("Tests/MeldaSaysHello"));
        Frames(4, 0.05f);
        Press("Select");
        Frames(10, 0.05f);
        // Progress index 2 is expected to read 1 after the single talk played through the cutscene
        // and its Select.
        Assert.Equal(1, quest.progress[2]);
    }

    [Fact]
    public void ThePrompts_FollowTheClock_AndThePad()
    {
        InPlay();
        Playing();
        var bed = new GameObject("bed", typeof(SleeperBed), typeof(Interactable));
        bed.transform.position = Me.position + Me.forward;
        // Half a tick before sleepSoonTick the bed refuses. The following frames carry the clock
        // past that tick, which switches the header to the sleep prompt.
        GameManager.I().ticksAsFloat = SleeperBed.sleepSoonTick - 0.5f;
        Frames(2, 0.05f);
        Assert.Equal("I'm not sleepy yet", UI_TooltipHUD.instance.headerText.text);
        Frames(10, 0.1f);
        Assert.Equal("Go to sleep", UI_TooltipHUD.instance.headerText.text);
        PickUpAPad();
        Frames(2, 0.05f);
        // Once the pad is in use, the first tooltip's button sprite is expected to come from the
        // set whose names start with pad_.
        Assert.StartsWith("pad_", UI_TooltipHUD.instance.tooltips[0].btnSprite.sprite.name);
    }
}
