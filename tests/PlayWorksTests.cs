/*
 * Uses a town task's deposit box, the player's shop counter and the reconstitooter through key
 * presses and panel buttons. It checks deposits over a save, the shop's end-of-day summary, and
 * the slurry HUD when the scene changes. After SavedAndLoadedBack the save tests call Playing and
 * Ahead again before pressing, so they act on the objects set up for the loaded game.
 */
using TownProjects;
using Xunit;
using static Xunit.Assert;
using Need = ItemLibrary.ItemAndAmount;

/// <summary>The works a player meets after New Game: the appliances, the reconstitooters and their cans, the town
/// tasks' boxes, and the player's shop.</summary>
public class PlayWorksTests : GameTest
{
    static InventoryContainer Pockets => InventoryManager.PlayerInv();

    /// <summary>A new game in play in the player's shop, its counter just ahead as the scene holds it.</summary>
    static void AtTheShopCounter()
    {
        InPlay();
        GoTo(SceneTag.playerShop);
        Playing();
        Ahead<PlayerShopCounter>();
    }

    [Fact]
    public void WhatIsPutInATasksBox_StaysInItOverASaveAndLoad()
    {
        InPlay();
        Playing();
        Pockets.Add(Item("WildBerries"), 1);
        // The same house lambda is used again after the load, so the box gets the same project and
        // the same need of 2 WildBerries; with 1 in the pockets, depositAll puts 1 toward it.
        System.Action<DepositTest> house = b => (b.townProject, b.depositRequirements.items) = (TownProjectTag.houseFixUp0, new[] { new Need(Item("WildBerries"), 2) });
        Ahead(house);
        Press("Context1");
        Frames(10, 0.05f);
        Click("UIManager/UI/UI_DepositTest/depositAll");
        Press("Cancel");
        SavedAndLoadedBack();
        Playing();
        Equal(1, Ahead(house).depositedItems.NumberOfThisItem(Item("WildBerries")));
    }

    [Fact]
    public void AShopDaySavedAndLoadedBack_StillEndsWithItsSalesSummary()
    {
        AtTheShopCounter();
        // Two Honey go on one display. The first Context1 starts the shop day before the save, and
        // the press after the load ends it, so the summary must list two rows.
        TileStuff.TileManager.I().TryToSpawnItemAt(SceneTag.playerShop, new UnityEngine.Vector3(5f, 0f, 5f), (PlaceableItem)Item("ShopDisplay"), 0).contents.Add(Item("Honey"), 2, false);
        Press("Context1");
        SavedAndLoadedBack();
        Playing();
        Ahead<PlayerShopCounter>();
        Press("Context1");
        Frames(10, 0.05f);
        Equal(2, Opened<UI_PlayerShopSummary>().list.uiList.items.Length);
    }

    [Fact]
    public void TheReconstitootersSlurryHud_GoesWhenThePlayerLeavesItsScene()
    {
        InPlay();
        // The cola chain is set done and the reconstitooter project marked done before Context2 is
        // pressed with a TrashItem in the selected hotbar slot, which must open the slurry HUD.
        EventChain_Cola_A.SetES(EventChain_Cola_A.EventState.done);
        GoTo(SceneTag.newBadgetown_whitebox);
        Playing();
        TownProjectState.Get(TownProjectTag.reconstitooterNew).Status = TownProjectStatus.done;
        Ahead<NewReconstitooter>(m => (m.identifier, m.top) = ("town", m.transform));
        InventoryManager.I().SelectedHotbarItem().SetItemAndQuantity(Item("TrashItem"), 1);
        Press("Context2");
        True(UI_ReconstitooterHUD.instance != null);
        GoTo(SceneTag.playerFarm);
        True(UI_ReconstitooterHUD.instance == null);
    }

    [Fact]
    public void AShopDayWithNoSales_EndsWithASummaryShowingTheShopsLevelAndPoints()
    {
        AtTheShopCounter();
        (PlayerShopManager.I().playerShopLevel, PlayerShopManager.I().upgradePoints) = (2, 1);
        Press("Context1");
        Press("Context1");
        Frames(40, 0.05f);
        var summary = Opened<UI_PlayerShopSummary>();
        Equal(("2", "1"), (summary.levelText.text, summary.upgradePointsText.text));
    }

    [Fact]
    public void TheShopUpgradesFirstHint_GoesWithTheCatalog()
    {
        AtTheShopCounter();
        // Context2 at the counter must bring up the tutorial hint, and Cancel must close it.
        Press("Context2");
        Frames(20, 0.05f);
        NotNull(Opened<UI_TutorializedText>());
        Press("Cancel");
        Frames(40, 0.05f);
        Null(Opened<UI_TutorializedText>());
    }
}
