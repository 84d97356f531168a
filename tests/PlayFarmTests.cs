/*
 * Plays the farm's day through the UI as a player would. FirstChoiceOnPocket eats or uses a pocket
 * item by opening the journal, right-clicking a cell and taking the first menu entry. AtTheBed
 * moves the player into the house facing the bed. The tests combine these steps with clock jumps
 * to check the camera, a tea that allows daytime sleep, shop sales in the day summary, a Caroot's
 * speed effect, and a coop's ooblet planting seeds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The farm's day as a player plays it after New Game: the pockets, eating, the bed, the day's summary.</summary>
public class PlayFarmTests : GameTest
{
    /// <summary>The journal's pockets page, the cell's menu opened by a right click, and its first choice.</summary>
    static void FirstChoiceOnPocket(int cell)
    {
        Press("Grumboire");
        Frames(10, 0.05f);
        // A right-button PointerEventData sent through ExecuteEvents opens the cell's context menu
        // without real mouse input. The cell index selects an entry in the pockets list.
        var rightClick = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right };
        ExecuteEvents.Execute(UI_Inventory.instance.invRend.lbh.uiList.items[cell].transform.Find("btn").gameObject, rightClick, ExecuteEvents.pointerClickHandler);
        Frames(10, 0.05f);
        // In the tests below, the first context entry is the one that consumes the item.
        Click(UI_ContextMenu.instance.lbh.uiList.items[0].transform.Find("btn").gameObject);
    }

    /// <summary>The player's house, the bed just ahead as the house holds it.</summary>
    static void AtTheBed()
    {
        // The Cola A chain is set to done before the scene change, so its state is fixed when the
        // house loads.
        EventChain_Cola_A.SetES(EventChain_Cola_A.EventState.done);
        GoTo(SceneTag.playerHouse);
        Playing();
        Ahead<SleeperBed>();
    }

    [Fact]
    public void OnTheFirstDay_TheCameraFollowsThePlayer()
    {
        InPlay();
        Playing();
        Vector3 before = Camera.main.transform.position;
        // The player is moved 5 units along x. After 60 frames the camera should have followed by
        // the same 5 units, to one decimal place, and should still target the player.
        Player.instance.transform.position += Vector3.right * 5f;
        Frames(60, 0.05f);
        Assert.Equal(Player.instance.transform, CameraLerp.instance.cameraTarget);
        Assert.Equal(5f, Camera.main.transform.position.x - before.x, 1);
    }

    [Fact]
    public void SleepyTea_LetsThePlayerSleepInTheDaytime_UntilTheNextMorning()
    {
        InPlay();
        Playing();
        InventoryManager.PlayerInv().Add(Item("SleepyTea"), 1);
        FirstChoiceOnPocket(0);
        // Drinking the tea opens an info dialog, which must be closed before the pockets are left.
        Click("UIManager/UI/UI_InfoDialog/panel/box/ok");
        Press("Cancel");
        AtTheBed();
        // Header index 1 is the prompt checked in both asserts. After the tea it offers sleep even
        // though it is daytime.
        Assert.Equal("Go to sleep", InputController.I().lookingAt.FetchHeaders()[1]);
        Press("Context1");
        Frames(80);
        Click("UIManager/UI/UI_DaySummary/done");
        Click("UIManager/UI/UI_OobletSummary/done");
        // After the night the day counter reads 1 and the bed refuses again, so the tea's effect
        // lasted one sleep.
        Assert.Equal((1, "I'm not sleepy yet"), (GameManager.I().day, InputController.I().lookingAt.FetchHeaders()[1]));
    }

    [Fact]
    public void WhatThePlayersShopSells_CountsInTheDaysSummary()
    {
        InPlay();
        GoTo(SceneTag.playerShop);
        Playing();
        Ahead<PlayerShopCounter>();
        // A shop display is spawned at (5, 0, 5) holding two Caroots. The counter interaction and
        // 220 frames then give the shop time to sell them.
        var display = TileStuff.TileManager.I().TryToSpawnItemAt(SceneTag.playerShop, new Vector3(5f, 0f, 5f), (PlaceableItem)Item("ShopDisplay"), 0);
        display.contents.Add(Item("Caroot"), 2, false);
        Press("Context1");
        Frames(220, 0.05f);
        // Both the float tick and timeOfDayInTicks are set just before morning so the night passes
        // and the day summary opens.
        GameManager.I().ticksAsFloat = GameManager.I().timeOfDayInTicks = GameManager.morningTick - 1;
        Frames(80);
        var rows = System.Array.ConvertAll(UI_DaySummary.instance.list.uiList.items, r => r.GetComponentInChildren<ContainedText>().text);
        // The earned row is twice the Caroot's merchant price. For example, a price of 15 would
        // read "Gummies earned: 30" inside the color tag.
        Assert.Equal("Gummies earned: <color=#332B4B>" + 2 * Item("Caroot").MerchantPrice() + "</color>", rows[0]);
        Assert.Equal("Items sold: <color=#332B4B>2</color>", rows[1]);
        Click("UIManager/UI/UI_DaySummary/done");
        Click("UIManager/UI/UI_OobletSummary/done");
    }

    [Fact]
    public void ACarootsSpeedEffect_RunsDownOnTheClock_AndEnds()
    {
        InPlay();
        Playing();
        InventoryManager.PlayerInv().Add(Item("Caroot"), 1);
        FirstChoiceOnPocket(0);
        Press("Cancel");
        // The HUD pill for the run-speed effect is looked up by the effect's enum value used as an
        // index.
        GameObject pill = UI_GameHUD.instance.pills[(int)HarvestedItem.ItemConsumeEffect.incRunSpeed];
        Assert.True(pill.activeSelf);
        // Sixty-one frames with a step of 1 are expected to outlast the effect, so the pill hides
        // again.
        Frames(61, 1f);
        Assert.False(pill.activeSelf);
    }

    [Fact]
    public void ACarootEaten_ThePlayerWalksFaster()
    {
        InPlay();
        Playing();
        InventoryManager.PlayerInv().Add(Item("Caroot"), 1);
        FirstChoiceOnPocket(0);
        Press("Cancel");
        Vector3 from = Player.instance.transform.position;
        // Holding forward for 10 frames at 0.1 gives one unit of time in total. The distance
        // covered should therefore be walkSpeed times 1.02, so a walkSpeed of 4 would give 4.08.
        Rewired.ReInput.players.GetPlayer(0).SetAxis("Vertical Movement", 1);
        Frames(10, 0.1f);
        Assert.Equal(Player.instance.walkSpeed * 1.02f, (Player.instance.transform.position - from).magnitude, 3);
    }

    [Fact]
    public void ALevelFourCoopsOoblet_PlantsTheSeedsGivenTheCoop_OnABarePlot()
    {
        InPlay();
        Playing();
        Transform me = Player.instance.transform;
        // The coop goes two units ahead and the plot one unit to its right. The plot is marked as
        // farm so it is a bare plot ready for a seed.
        var at = TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, me.position + me.forward * 2, true);
        var coop = TileStuff.TileManager.I().TryToSpawnItemOnTile(at, (PlaceableItem)Item("Oobcoop4"), 0);
        var plot = TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, at.position + Vector3.right, true);
        plot.status = TileStatus.farm;
        OobletManager.I().RandomFollowBaby(true, OobletSpecies.bee, default, 5);
        InventoryManager.PlayerInv().Add(Item("CarootSeed"), 2);
        Frames(2, 0.05f);
        Press("Context1");
        Frames(10, 0.05f);
        // These clicks put the ooblet in the coop, then give it the Caroot seeds with their
        // quantity committed.
        Click(UI_OobCoopUI.instance.oobletList.uiList.items[0].transform.Find("btn").gameObject);
        Click(UI_GenericOobletList.instance.list.list.uiList.items[0].transform.Find("btn").gameObject);
        Click(UI_OobCoopUI.instance.seedsList.uiList.items[0].transform.Find("btn").gameObject);
        Click(UI_FilteredInventoryList.instance.renderedItems.uiList.items[0].transform.Find("btn").gameObject);
        Click("UIManager/UI/UI_FilteredInventoryList/quantityGrp/commit");
        Press("Cancel");
        Frames(40, 1f);
        // After 40 long frames the plot should hold a Caroot seed, and the coop's assigned seed
        // stack should be used up.
        Assert.Equal((Item("CarootSeed"), 0), (plot.FarmData().seed as CollectableItem, coop.oobcoop_assignedSeeds[0].amount));
    }
}
