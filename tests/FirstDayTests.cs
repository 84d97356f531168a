/*
 * Plays a new game's first day through real input, frames and UI panels, and asserts what each
 * panel shows after each step. Every test starts from InPlay, and most also call Playing before
 * they drive the player's input. Logged captures everything written to the console during a run of
 * steps, so a test can search the captured text for "Exception".
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>A new game's first day in play, as the player meets it: the HUD, the hotbar, the prompts, the journal, the
/// alerts and the dialogs, with nothing thrown along the way.</summary>
public class FirstDayTests : GameTest
{
    /// <summary>
    /// Player 0 is the player whose buttons and axes the tests set directly.
    /// </summary>
    static Rewired.Player Input0 => Rewired.ReInput.players.GetPlayer(0);

    /// <summary>
    /// Reads the first active TextMeshPro label on the component's object or its children.
    /// </summary>
    static string Text(Component c) => c.GetComponentInChildren<TMP_Text>().text;

    /// <summary>What the game logs while the steps run; an exception anywhere in a frame shows there.</summary>
    static string Logged(Action steps)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        // Console.Out is restored even when a step throws, so later output does not end up in this
        // buffer.
        try { steps(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    [Fact]
    public void NewGame_BeginsTheFirstDay_RestedWithTheDayOneRecipeTodaysChallengesAndTheWorldsEvents()
    {
        UI_GameHUD hud = null;
        string log = Logged(() =>
        {
            InPlay();
            hud = Opened<UI_GameHUD>();
            // One press hides the quest section, after which its tooltip offers show.
            Press("QuestToggle");
            Frames(6, 0.05f);
        });
        Assert.DoesNotContain("Exception", log);
        Assert.Equal("show", Text(hud.hudQuests_tt));
        Assert.Contains(InventoryManager.I().unlockedRecipes, r => r.outItem.itm == Item("CarootSoup"));
        // The HUD has one row for each daily challenge the quest library sets per day.
        Assert.Equal(QuestLibrary.Get().dailyChallengesPerDay, hud.dailies.lbh.uiList.items.Length);
        Assert.NotEmpty(RegionLog.Get(SceneTag.newBadgetown_whitebox).herdLogs);
        Assert.Equal("100/100", Opened<UI_EnergyHUD>().energyMeterrr.energyText.text);
        Assert.NotNull(EventChain_TownProjects.instance);
        Assert.Null(Opened<UI_AnimatedLogo>());
    }

    [Fact]
    public void AQuestBegun_ShowsOnTheHudAtOnce_TheFirstBringsInTheSection()
    {
        InPlay();
        // The dailies are cleared so that no quest rows exist, and the quest section starts hidden
        // after the scene load.
        QuestManager.I().dailyChallenges.Clear();
        GameManager.I().sceneTransition = new SceneTransition(SceneTag.playerFarm, 0.2f, 0.2f);
        GameManager.I().BeginLoadScene();
        Frames(30, 0.05f);
        var hud = Opened<UI_GameHUD>();
        Assert.False(hud.hudQuests_tt.gameObject.activeSelf);

        QuestManager.I().BeginQuest(Resources.Load<QuestData>("Quests/SettleIn"));
        Frames(30, 0.05f);
        Assert.True(hud.hudQuests_tt.gameObject.activeSelf);
        // The section slides to its on-screen anchor when the first quest begins.
        Near(hud.hudQuests_onScreen.position, hud.hudQuests.transform.parent.position);
        QuestManager.I().BeginQuest(Resources.Load<QuestData>("Quests/MendTheBridge"));
        // The second quest's row is read without waiting any frames, so it is added at once.
        var rows = hud.hudQuests.lbh.uiList.items;
        Assert.Equal(new[] { "Settle in", "Mend the Bridge" }, Array.ConvertAll(rows, r => r.transform.Find("questName").GetComponentInChildren<TMP_Text>().text));
    }

    [Fact]
    public void TheHotbar_RedrawsAsThePocketsAndTheSelectionChange()
    {
        InPlay();
        Playing();
        InventoryManager.PlayerInv().Add(Item("Caroot"), 3);
        // The hotbar axis is pushed for one frame and then released, so the selection steps once,
        // from cell 0 to cell 1.
        Input0.SetAxis("Navigate Hotbar", 1);
        Frames(1, 0.05f);
        Input0.SetAxis("Navigate Hotbar", 0);
        Frames(1, 0.05f);
        var cells = UI_HotBar.instance.cellsList.GetComponentsInItems<UI_HotbarCell>();
        Assert.Equal(("3", false, true), (cells[0].amount.text, cells[0].isSelected, cells[1].isSelected));
        Assert.True(cells[0].bg.rectTransform.localScale.x > 1f);
    }

    [Fact]
    public void TheContextPrompt_FollowsTheTileAsItIsTilledAndPlanted()
    {
        InPlay();
        Playing();
        InventoryManager.PlayerInv().itms[0].SetItemAndQuantity(Item("hoe"), 1);
        InventoryManager.PlayerInv().itms[1].SetItemAndQuantity(Item("CarootSeed"), 2);
        // Precision mode puts the prompt on a tile, and the prompt names the hoe's action and the
        // E key.
        Press("Percision");
        Frames(10, 0.05f);
        var prompt = UI_TooltipHUD.instance.tooltips[0];
        Assert.Equal(("Till soil", "key_E"), (prompt.text.text, prompt.btnSprite.sprite.name));

        Press("Context1");
        Frames(30, 0.05f);
        Assert.False(prompt.root.activeSelf);
        // Tilling took one point of energy: 100 became 99.
        Assert.Equal(99f, InventoryManager.I().currentPlayerEnergy);
        InventoryManager.I().SelectHotbarItem(1);
        Press("Context1");
        Frames(30, 0.05f);
        // With the seed selected in slot 1, a second Context1 plants it, and the progress meter
        // shows the grow time.
        Assert.Equal("2.5 days to grow once watered", UI_TooltipHUD.instance.header_detailProgressMeter.transform.Find("txt").GetComponent<TMP_Text>().text);
    }

    [Fact]
    public void TooTiredToTill_ThePlayerSaysSo_AndTheSoilStays()
    {
        InPlay();
        Playing();
        InventoryManager.PlayerInv().itms[0].SetItemAndQuantity(Item("hoe"), 1);
        // Half a point is less than the one point tilling took above, so the press is refused and
        // no energy is spent.
        InventoryManager.I().currentPlayerEnergy = 0.5f;
        Press("Percision");
        Frames(10, 0.05f);
        Press("Context1");
        Frames(30, 0.05f);
        Assert.Equal(("I need a nap...", 0.5f), (UI_NewDialogueBubble.instance.text.text, InventoryManager.I().currentPlayerEnergy));
        Assert.DoesNotContain(TileStuff.TileManager.I().tiles, t => t.status == TileStatus.farm);
    }

    [Fact]
    public void TheContextButtonsAndTheHotbar_HaveTheirGlyphs_OnTheKeyboardAndOnAPad()
    {
        InPlay();
        string[] Glyphs() => Array.ConvertAll(new[] { ("Context2", 1), ("Context3", 1), ("Navigate Hotbar", -1), ("Navigate Hotbar", 1) },
            a => InputController.I().GetIconForAction(a.Item1, a.Item2 > 0 ? Rewired.AxisRange.Positive : Rewired.AxisRange.Negative, false).name);
        Assert.Equal(new[] { "key_Q", "key_R", "key_Z", "key_X" }, Glyphs());
        // Once the pad is picked up, the same four actions resolve to pad glyphs.
        PickUpAPad();
        Assert.Equal(new[] { "pad_East", "pad_RightTrigger", "pad_LeftShoulder", "pad_RightShoulder" }, Glyphs());
    }

    [Fact]
    public void TheJournalsOobletsPage_DrawsTheFollowersAndTheOthers()
    {
        InPlay();
        Playing();
        var follower = new OobletStats { species = OobletSpecies.bee, NickName = "Pip", status = OobletStats.Status.following };
        var home = new OobletStats { species = OobletSpecies.mossbun, NickName = "Dot", status = OobletStats.Status.atHome };
        OobletManager.I().playerOoblets.Add(new PlayerOoblet { stats = follower });
        OobletManager.I().playerOoblets.Add(new PlayerOoblet { stats = home });
        string log = Logged(() =>
        {
            Press("Grumboire");
            Click("UIManager/UI/UI_GrumboireModal/tabs/ooblets");
        });
        Assert.DoesNotContain("Exception", log);
        var list = UI_GrumboireNewOoblets.instance.oobletList;
        // A child under mobletHook shows that a model was drawn for the follower's row and for the
        // at-home ooblet's row.
        Assert.True(list.followingList.list.uiList.items[0].transform.Find("btn/mobletHook").childCount > 0);
        Assert.True(list.othersList.list.uiList.items[0].transform.Find("btn/mobletHook").childCount > 0);
    }

    [Fact]
    public void ABadgesAlert_StaysTillItIsWrittenAndRead()
    {
        InPlay();
        // Ten planted seeds logged at once queue an alert naming Planter.
        Stats.Statistics.I().LogAction(Stats.ActionType.plantedSeed_specific, 10);
        Frames(40, 0.05f);
        var alert = Opened<UI_QueuedAlert>();
        Assert.Contains("Planter", alert.GetComponentInChildren<TMP_Text>().text);
        Assert.EndsWith("!", alert.GetComponentInChildren<TMP_Text>().text);
        // Another 80 frames of 0.05 seconds, four seconds in all, let the alert finish and close
        // itself.
        Frames(80, 0.05f);
        Assert.Null(Opened<UI_QueuedAlert>());
    }

    [Fact]
    public void HoldingYes_OnTheQuestionOfSwitchingToAPad_Switches()
    {
        InPlay();
        Rewired.Joystick pad = Rewired.ReInput.controllers.AddJoystick("pad");
        // Holding a pad button for 40 frames of 0.1 seconds, four seconds in all, raises the
        // question of switching to the pad.
        Input0.SetButton("ArcadeButton1", true, pad);
        Frames(40, 0.1f);
        Input0.SetButton("ArcadeButton1", false, pad);
        Assert.Equal(UI_Settings.gamepadAlert.ToString(), Opened<UI_ConfirmationDialog>().text.text);
        EventSystem.current.SetSelectedGameObject(GameObject.Find("UIManager/UI/UI_ConfirmationDialog/box/yuh"));
        string log = Logged(() =>
        {
            // The Select hold on the yes button lasts 30 frames of 0.05 seconds, which is 1.5
            // seconds.
            Input0.SetButton("Select", true, pad);
            Frames(30, 0.05f);
            Input0.SetButton("Select", false, pad);
            Frames(10, 0.05f);
        });
        Assert.DoesNotContain("Exception", log);
        Assert.Null(Opened<UI_ConfirmationDialog>());
        Assert.Equal(DeveloperSettings.ControlScheme.controller, MetaManager.I().ControlScheme());
    }
}
