/*
 * Follows the HUD through a day of play, with a focus on what the hand and the hotbar show once
 * the last of an item is used up. Each test puts items into the pockets, which also places one in
 * the hand. It then interacts with a coop, a reconstitooter, a task box or a chest, and checks the
 * hand's child count and the inventory afterwards. Two other tests check the quest HUD's counting
 * and the new-furniture hint.
 */
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The HUD through a day of play: what it shows as the player works, eats, sleeps and moves between scenes.</summary>
public class PlayHudTests : GameTest
{
    [Fact]
    public void AWeedPulled_CountsOnTheFancyQuestsStepsAtOnce()
    {
        InPlay();
        Playing();
        QuestManager.I().BeginQuest(Resources.Load<QuestData>("Quests/SettleIn"));
        Transform me = Player.instance.transform;
        // The tile one step ahead is made weedy, so the Percision then Context1 presses act on it.
        TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, me.position + me.forward, true).BecomeWeedy(true);
        Press("Percision");
        Frames(10, 0.05f);
        Press("Context1");
        Frames(30, 0.05f);
        var steps = Opened<UI_QuestHUD>().questRequirements.uiList.items;
        // Requirement row index 1 is expected to count the pull straight away, as 1 of 3.
        Assert.Equal("Pull weeds 1/3", steps[1].GetComponentInChildren<TMP_Text>().text);
    }

    [Fact]
    public void TheLastCoopSetDownFromTheHotbar_LeavesTheHandAndTheCellEmpty()
    {
        InPlay();
        Playing();
        InventoryManager.PlayerInv().Add(Item("Oobcoop3"), 1);
        Press("Percision");
        Frames(10, 0.05f);
        Press("Context1");
        Frames(30, 0.05f);
        var cell = UI_HotBar.instance.cellsList.GetComponentsInItems<UI_HotbarCell>()[0];
        // One piece of furniture should have been placed, the hand should be empty, and the first
        // hotbar cell's icon should have no child left.
        Assert.Equal((1, 0, false), (TileStuff.TileManager.I().furniture.Count, Player.instance.hand.childCount, cell.icon.transform.childCount > 0));
    }

    [Fact]
    public void TheLastCanPutIntoAReconstitooter_LeavesTheHandEmpty()
    {
        InPlay();
        EventChain_Cola_A.SetES(EventChain_Cola_A.EventState.done);
        GoTo(SceneTag.newBadgetown_whitebox);
        Playing();
        // The town project is marked done and the machine ahead is given an identifier and its own
        // transform as top, so it accepts the can.
        TownProjectState.Get(TownProjects.TownProjectTag.reconstitooterNew).Status = TownProjects.TownProjectStatus.done;
        Ahead<NewReconstitooter>(m => (m.identifier, m.top) = ("town", m.transform));
        InventoryManager.PlayerInv().Add(Item("TrashItem"), 1);
        // Adding the can puts it in the hand. After Context2 feeds it to the machine, the hand
        // must have no child.
        Assert.Equal(1, Player.instance.hand.childCount);
        Press("Context2");
        Assert.Equal(0, Player.instance.hand.childCount);
    }

    [Fact]
    public void TheLastSeedGivenACoop_LeavesTheHandEmpty()
    {
        InPlay();
        Playing();
        Transform me = Player.instance.transform;
        // The coop goes two units ahead, and the single seed given is the last one, so the hand
        // should empty once the seed is given to the coop.
        TileStuff.TileManager.I().TryToSpawnItemOnTile(TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, me.position + me.forward * 2, true), (PlaceableItem)Item("Oobcoop4"), 0);
        InventoryManager.PlayerInv().Add(Item("CarootSeed"), 1);
        Assert.Equal(1, Player.instance.hand.childCount);
        Frames(2, 0.05f);
        Press("Context1");
        Frames(10, 0.05f);
        Click(UI_OobCoopUI.instance.seedsList.uiList.items[0].transform.Find("btn").gameObject);
        Click(UI_FilteredInventoryList.instance.renderedItems.uiList.items[0].transform.Find("btn").gameObject);
        Click("UIManager/UI/UI_FilteredInventoryList/quantityGrp/commit");
        Press("Cancel");
        Frames(10, 0.05f);
        Assert.Equal(0, Player.instance.hand.childCount);
    }

    [Fact]
    public void TheLastPlankletsPaidForACoopsUpgrade_LeaveTheHandEmpty()
    {
        InPlay();
        Playing();
        Transform me = Player.instance.transform;
        TileStuff.TileManager.I().TryToSpawnItemOnTile(TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, me.position + me.forward * 2, true), (PlaceableItem)Item("Oobcoop1"), 0);
        // The second coop recipe is unlocked so the coop's upgrade can be paid for with the four
        // planklets given.
        ItemLibrary.Get().oobCoops_recipes[1].Unlock();
        InventoryManager.PlayerInv().Add(Item("planklet"), 4);
        Assert.Equal(1, Player.instance.hand.childCount);
        Frames(2, 0.05f);
        Press("Context1");
        Frames(10, 0.05f);
        // MenuAction opens the upgrade and confirm pays for it. Afterwards neither the pockets nor
        // the hand should hold a planklet.
        Press("MenuAction");
        Frames(10, 0.05f);
        Click("UIManager/UI/UI_OobCoopUpgrade/confirm");
        Press("Cancel");
        Frames(10, 0.05f);
        Assert.Equal((0, 0), (InventoryManager.PlayerInv().HowManyOfThis(Item("planklet")), Player.instance.hand.childCount));
    }

    [Fact]
    public void TheLastBerriesPutInATasksBox_LeaveTheHandEmpty()
    {
        InPlay();
        Playing();
        InventoryManager.PlayerInv().Add(Item("WildBerries"), 2);
        Assert.Equal(1, Player.instance.hand.childCount);
        // The box is set to want exactly the two berries the player carries, so one click on the
        // pocket row hands them all in.
        Ahead<DepositTest>(b => (b.townProject, b.depositRequirements.items) = (TownProjects.TownProjectTag.houseFixUp0, new[] { new ItemLibrary.ItemAndAmount(Item("WildBerries"), 2) }));
        Press("Context1");
        Frames(10, 0.05f);
        Click(UI_DepositTest.instance.inventoryRenderer.lbh.uiList.items[0].transform.Find("btn").gameObject);
        Press("Cancel");
        Frames(10, 0.05f);
        Assert.Equal((0, 0), (InventoryManager.PlayerInv().HowManyOfThis(Item("WildBerries")), Player.instance.hand.childCount));
    }

    [Fact]
    public void TheBerriesPutAllInAChest_LeaveTheHandEmpty()
    {
        InPlay();
        Playing();
        InventoryManager.PlayerInv().Add(Item("WildBerries"), 2);
        var chest = FurnitureAhead("Chest", SceneTag.playerFarm);
        Press("Context1");
        Frames(10, 0.05f);
        // putAll moves every pocket stack into the chest, so both berries should land there and
        // the hand should empty.
        Click("UIManager/UI/UI_NewContainer/inventory/putAll");
        Press("Cancel");
        Frames(10, 0.05f);
        Assert.Equal((2, 0), (chest.contents.NumberOfThisItem(Item("WildBerries")), Player.instance.hand.childCount));
    }

    [Fact]
    public void TheNewFurnitureHint_GoesOnceTheDecoratingIsOpened()
    {
        InPlay();
        // The house is marked repaired and the alert flag is set before entering, so the hint
        // shows on arrival.
        WorldItemManager.I().playerHouse.repaired = true;
        InventoryManager.I().newFurnitureAlert = true;
        GoTo(SceneTag.playerHouse);
        Playing();
        Assert.True(UI_TooltipHUD.instance.newFurnitureNotifcation.activeSelf);
        Press("Decorate");
        Frames(10, 0.05f);
        Press("Cancel");
        Frames(10, 0.05f);
        Assert.False(UI_TooltipHUD.instance.newFurnitureNotifcation.activeSelf);
    }
}
