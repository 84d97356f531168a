/*
 * Drives whole play-throughs in a live game. Each test places one object ahead of the player,
 * presses the first context button, clicks through the panels that open, and checks the state kept
 * in TownProjectState, the event chains, the inventory and money. Frames are stepped at a fixed
 * 0.05 seconds so timed UI and routines complete. The short helpers at the top wrap the player,
 * their inventory, task lookup and text reading so each check fits one assertion.
 */
using TMPro;
using TownProjects;
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using Need = ItemLibrary.ItemAndAmount;

/// <summary>In a new game in play: the town tasks, the Plennys board, the scanner, the cinematic events and the
/// appliances, each world object placed ahead of the player as its scene holds it and used with the first context
/// button.</summary>
public class TownTasksAndAppliancesTests : GameTest
{
    static Player Me => Player.instance;
    static InventoryContainer Pockets => InventoryManager.PlayerInv();
    static TownProjectState Task(TownProjectTag tag) => TownProjectState.Get(tag, true);
    /// <summary>
    /// Reads the TMP text at a child path below root; a missing path makes Find return null and
    /// this throws.
    /// </summary>
    static string Text(Transform root, string path) => root.Find(path).GetComponent<TMP_Text>().text;

    /// <summary>A new game in play, its scene's main camera in place.</summary>
    static void Play()
    {
        InPlay();
        new GameObject("Main Camera", typeof(Camera), typeof(CameraLerp)) { tag = "MainCamera" };
        Frames(2, 0.05f);
    }

    /// <summary>
    /// Presses the first context button, then steps frames at 0.05 s each; the default 10 is half a
    /// second for the action or panel to start.
    /// </summary>
    static void Use(int frames = 10)
    {
        Press("Context1");
        Frames(frames, 0.05f);
    }

    /// <summary>
    /// Clicks the dialog's box/yuh button; a dialog must already be open or instance is null and
    /// this throws.
    /// </summary>
    static void Yes()
    {
        Click(UI_ConfirmationDialog.instance.transform.Find("box/yuh").gameObject, 2);
    }

    [Fact]
    public void TheHouseBox_FixesUpTheHouse_ThenTheTasksThatFollowOpen_AndTheTowersLeverSends()
    {
        Play();
        Pockets.Add(Item("WildBerries"), 2);
        // Set up as the house repair deposit needing two WildBerries, exactly what the pockets
        // hold, so depositAll fills it.
        var box = Ahead<DepositTest>(b => (b.townProject, b.depositName, b.depositRequirements.items) = (TownProjectTag.houseFixUp0, "house", new[] { new Need(Item("WildBerries"), 2) }));
        NotNull(TownProjectIndicator.Find(TownProjectTag.houseFixUp0));
        // Decorating stays off until the house is repaired.
        False(SystemToggle.CanDecorate());

        Use();
        Click("UIManager/UI/UI_DepositTest/depositAll");
        Click("UIManager/UI/UI_DepositTest/ready");
        Yes();
        Frames(5, 0.05f);
        True(WorldItemManager.I().playerHouse.repaired && SystemToggle.CanDecorate());
        Equal((TownProjectStatus.done, EventChain_TownProjects.EventState.houseFixedUp), (Task(TownProjectTag.houseFixUp0).Status, EventChain_TownProjects.GetES()));
        Equal("Fix up the house", Text(UI_TinstleTaskEnded.instance.tinstleTaskRenderer, "btn/bg/taskName_container/text"));
        Null(TownProjectIndicator.Find(TownProjectTag.houseFixUp0));
        // Finishing the house makes the scanner and reconstitooter tasks available while the
        // Mamoonia tower stays locked.
        Equal((TownProjectStatus.available, TownProjectStatus.available, TownProjectStatus.not_yet_available), (Task(TownProjectTag.scanner).Status, Task(TownProjectTag.reconstitooterNew).Status, Task(TownProjectTag.mamooniaTower).Status));
        True(Task(TownProjectTag.badgetownOobnetTower).IsActive() && WorldEventChain.GetBool(0));
        Press("Cancel");
        Frames(10, 0.05f);

        // The box is removed so the lever alone stands ahead for the next Use.
        Object.Destroy(box.gameObject);
        var lever = Ahead<OobnetLever>(l => (l.leverTag2, l.handle) = (OobnetSignal.Tower.badgetown, l.transform));
        Use();
        // The lever completes the tower task and sets Badgetown's slot in the tower states,
        // indexed by the enum value.
        True(Task(TownProjectTag.badgetownOobnetTower).IsDone() && OobnetSignal.GetTowerStates()[(int)OobnetSignal.Tower.badgetown]);
        Equal((EventChain_TownProjects.EventState.badgetownTowerOn, EventChain_Oobnet.EventState.seeOobnetFirstTime), (EventChain_TownProjects.GetES(), EventChain_Oobnet.GetES()));
    }

    [Fact]
    public void TheCleanup_RunsFromTheStart_TheOldMachinesFirstUseShowsIt_ThenTheTrashCanBePickedUp()
    {
        Play();
        var board = Ahead<TinstleTaskLauncher>();
        Use();
        // Row 0 of the board's list is the trash cleanup.
        Click(UI_TinstleTasks_New.instance.lbh.uiList.items[0].transform.Find("btn").gameObject);
        Equal(("Clean up the trash", "Pick up the Mystery Cans around town and reconstitoot them."), (UI_TinstleTaskInitiate.instance.tpheader.text, UI_TinstleTaskInitiate.instance.toDoContainer.text));
        Equal(TownProjectStatus.active, Task(TownProjectTag.legacy_cleanupTrash).Status);
        // Two cancels close both panels the board opened.
        Press("Cancel");
        Press("Cancel");
        Frames(10, 0.05f);
        Object.Destroy(board.gameObject);
        // Both hooks point at the machine itself, so no extra hook objects are needed.
        var machine = Ahead<Reconstitooter>(m => m.playerHook = m.pickupHook = m.transform);
        Use();
        // The first use of the machine moves the active cleanup to activeSeen.
        Equal(TownProjectStatus.activeSeen, Task(TownProjectTag.legacy_cleanupTrash).Status);
        // Two hundred frames at 0.05 s, ten seconds, let the machine's routine run out before it
        // is removed.
        Frames(200, 0.05f);
        Object.Destroy(machine.gameObject);
        // The trash pickup is spawned where the machine stood, ahead of the player.
        var trash = new RegionLog.StaticPickupData { pickupType = RegionLog.StaticPickupData.PickupType.trash, pos = machine.transform.position };
        StaticPickup.Spawn(trash, SceneInfo.Current());
        Frames(2, 0.05f);
        // Twenty frames give the pickup time to reach the pockets.
        Use(20);
        Equal(1, Pockets.NumberOfThisItem(Item("TrashItem")));
    }

    [Fact]
    public void TheScanner_CallsRugnolia_WhoTalks_ThenScansAFollower_AndPays()
    {
        Play();
        Task(TownProjectTag.scanner).Status = TownProjectStatus.active;
        var bee = new OobletStats { species = OobletSpecies.bee, NickName = "Bea" };
        // A bee follows the player; it is the ooblet the scanner is expected to research.
        OobletManager.I().MakePlayerOoblet_Existing(bee).InstanceAsFollowBaby(Me.transform);
        var rugnolia = WorldManager.I().InstanceNPC(NPCName.rugnolia, new GameObject("lab").transform);
        var scanner = Ahead<OobletScanner>(s =>
        {
            s.dialogueHook = new GameObject("talk", typeof(InteractionHook)).transform;
            s.oobletHook = new GameObject("bed").transform;
            // The woosh particle system is parented to the scanner.
            s.woosh = new GameObject("playerHook", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            s.woosh.transform.SetParent(s.transform);
        });
        int money = InventoryManager.I().money;
        Use(20);
        Equal("Oh, a visitor for the scanner! Let's see who you've brought.", UI_NewDialogueBubble.instance.text.text);
        // Two presses advance Rugnolia's dialogue so the scan can go ahead.
        Press("Select");
        Press("Select");
        Frames(100, 0.05f);
        True(WorldManager.ResearchOoblet.OobletHasBeenResearched(bee));
        // The scan pays 50 gummies and hands control back in the normal state.
        Equal((money + 50, GameManager.GameState.normal), (InventoryManager.I().money, GameManager.I().currentState));
        NotNull(Opened<UI_JunkGet_Simple>());
    }

    [Fact]
    public void ACinematicEvent_EndsWithItsRoutine()
    {
        Play();
        var ev = new GameObject("totem").AddComponent<CinematicEvent>();
        (ev.t, ev.objects, ev.particleSystems) = (Resources.Load<CinematicEventTemplate>("Cinematics/Totem"), new[] { new GameObject("pole"), new GameObject("look") }, new ParticleSystem[0]);
        ev.transform.position = Me.transform.position;
        // It stands at the player's position as a trigger object, so the player sets it off.
        ev.isTriggerObject = true;
        Frames(2, 0.05f);
        Equal(GameManager.GameState.cutscene, GameManager.I().currentState);
        Frames(40, 0.05f);
        // Unity's null check shows the event destroyed itself once its routine ended.
        True(ev == null);
        Equal(GameManager.GameState.normal, GameManager.I().currentState);
        Null(Opened<UI_CutsceneFrame>());
    }

    [Fact]
    public void AHotplate_CooksAKnownRecipe_FromThePockets()
    {
        Play();
        CraftingRecipe soup = Resources.Load<CraftingRecipe>("Recipes/CarootSoupRecipe");
        // The hotplate is meant to cook a known recipe, so the soup is unlocked first.
        soup.Unlock();
        Pockets.Add(Item("Caroot"), 4);
        Pockets.Add(Item("Clothplant"), 1);
        FurnitureAhead("Hotplate", SceneTag.playerHouse);
        Use();
        var recipes = Opened<UI_Processor>().recipes.uiList.items;
        Transform row = Single(recipes).transform;
        // Only the first ingredient row is checked.
        Equal(("Caroot Soup", "Caroot x3"), (Text(row, "name"), Text(row.Find("ingredients").GetComponent<UI_List>().items[0].transform, "desc")));
        Click(row.Find("btn").gameObject);
        // One cook uses three Caroot and the single Clothplant, leaving one Caroot.
        Equal((1, 1, 0), (Pockets.NumberOfThisItem(Item("CarootSoup")), Pockets.NumberOfThisItem(Item("Caroot")), Pockets.NumberOfThisItem(Item("Clothplant"))));
        Click(row.Find("btn").gameObject);
        // The second click cooks nothing: with one Caroot and no Clothplant the count stays at
        // one.
        Equal(1, Pockets.NumberOfThisItem(Item("CarootSoup")));
        Press("Cancel");
        Frames(10, 0.05f);
        Null(Opened<UI_Processor>());
    }

    [Fact]
    public void ThePlennysBoard_OnceTheOobnetRuns_OffersOrders_ToTakeAndHandIn()
    {
        Play();
        var board = Ahead<QuestBoardLauncher>();
        Use();
        // Before the Oobnet events state, using the board opens no order list.
        Null(Opened<UI_QuestBoardQuests>());
        // Setting the Oobnet state directly lets the board open the orders.
        QuestManager.I().oobnet_state = EventChain_Oobnet.EventState.oobnetEvents;
        Use();
        var orders = WorldManager.I().questBoardQuests;
        var list = Opened<UI_QuestBoardQuests>().questBoardComponent.questsLbh;
        Equal((3, 3), (orders.Count, list.uiList.items.Length));
        QuestBoardQuest order = orders[0];
        // The row reads the wanted amount, a space, then the item's display name.
        Equal(order.wanted_amt[0] + " " + order.wanted_itm[0].DisplayName(), Text(list.uiList.items[0].transform, "itmName"));
        Click(list.uiList.items[0].transform.Find("btn").gameObject);
        Yes();
        True(order.accepted);
        // Handing the wanted items to the player lets the same row's button hand the order in.
        Pockets.Add(order.wanted_itm[0], order.wanted_amt[0]);
        int money = InventoryManager.I().money;
        Click(list.uiList.items[0].transform.Find("btn").gameObject);
        Yes();
        // Handing in pays order.payment, takes the items and drops the order, leaving two.
        Equal((money + order.payment, 0, 2), (InventoryManager.I().money, Pockets.NumberOfThisItem(order.wanted_itm[0]), orders.Count));
        True(order.payment > 0);
    }

    [Fact]
    public void AQuestBegunBetweenScenes_SlidesInOnTheQuestOnlyHud_TillTheGamesHudIsBack()
    {
        Play();
        GameManager.I().sceneTransition = new SceneTransition(SceneTag.playerHouse, 0.2f, 0.2f);
        // Starting a scene change closes the game HUD, so a quest begun now has no HUD to show it.
        GameManager.I().BeginLoadScene();
        Frames(5, 0.05f);
        True(UI_GameHUD.instance == null || UI_GameHUD.instance.closing);
        QuestManager.I().BeginQuest(Resources.Load<QuestData>("Quests/MendTheBridge"));
        Frames(2, 0.01f);
        var only = Opened<UI_QuestOnlyHUD>();
        // [^1] is the last row, the quest just begun.
        Equal("Mend the Bridge", Text(only.hudQuests.lbh.uiList.items[^1].transform, "questName"));
        // Once the load ends the game HUD returns and the quest-only HUD goes.
        Frames(30, 0.05f);
        NotNull(UI_GameHUD.instance);
        Null(Opened<UI_QuestOnlyHUD>());
    }
}
