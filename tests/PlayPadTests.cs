/*
 * Plays the game with a pad after New Game. Each test opens a panel, then calls SelectOnThePad,
 * which submits to whatever the EventSystem has selected. That checks both that the panel selected
 * a control and that the control acts on Select. Pockets is the player's inventory, and Need
 * shortens ItemLibrary.ItemAndAmount.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Need = ItemLibrary.ItemAndAmount;

/// <summary>The game played with a pad after New Game: each panel opens with a control selected, which the pad's Select
/// and buttons act on.</summary>
public class PlayPadTests : GameTest
{
    static InventoryContainer Pockets => InventoryManager.PlayerInv();

    /// <summary>The pad's Select on the control the panel has selected.</summary>
    static void SelectOnThePad()
    {
        GameObject selected = EventSystem.current.currentSelectedGameObject;
        // The != check uses Unity's overload, so a destroyed selection also counts as nothing
        // selected. The message names the failure.
        Assert.True(selected != null, "nothing is selected");
        // A submit event sent through ExecuteEvents is what a pad's Select delivers to the
        // selected control.
        ExecuteEvents.Execute(selected, new BaseEventData(EventSystem.current), ExecuteEvents.submitHandler);
        Frames(2, 0.05f);
    }

    [Fact]
    public void AtTheHotplate_OnAPad_TheFirstRecipeIsCookedWithSelect()
    {
        InPlay();
        Playing();
        PickUpAPad();
        Resources.Load<CraftingRecipe>("Recipes/CarootSoupRecipe").Unlock();
        // Caroots and a Clothplant are given so the unlocked soup recipe can be cooked.
        Pockets.Add(Item("Caroot"), 3);
        Pockets.Add(Item("Clothplant"), 1);
        FurnitureAhead("Hotplate", SceneTag.playerHouse);
        Press("Context1");
        SelectOnThePad();
        Assert.Equal(1, Pockets.NumberOfThisItem(Item("CarootSoup")));
    }

    [Fact]
    public void AtTheBalloon_OnAPad_TheMapsFirstPlaceIsFlownToWithSelect()
    {
        InPlay();
        Playing();
        PickUpAPad();
        Ahead<HotAirBalloonCaller>(c =>
        {
            // The caller is made to work without outside objects: its own transform serves as
            // basket and player spot, the Balloon camera setting is used, and a LanderBalloon is
            // added.
            c.basket = c.playerSpot = c.transform;
            c.balloonCamera = CameraLibrary.Get().GetSetting("Balloon");
            c.gameObject.AddComponent<LanderBalloon>();
        });
        Press("Context1");
        Frames(60, 0.05f);
        SelectOnThePad();
        Frames(60, 0.05f);
        // The map's first place is expected to be the town scene, read from the pending scene
        // transition.
        Assert.Equal(SceneTag.newBadgetown_whitebox, GameManager.I().sceneTransition.scene);
    }

    /// <summary>In play with a pad, at an Oobnet terminal, on the groceries page opened with its button on the home page.</summary>
    static void AtTheOobnetsGroceries()
    {
        InPlay();
        Playing();
        PickUpAPad();
        OnTheOobnets(EventChain_Oobnet.EventState.sawOobnet, "groceries");
    }

    [Fact]
    public void OnTheOobnetsGroceries_OnAPad_TheFirstItemIsOfferedWithSelect()
    {
        AtTheOobnetsGroceries();
        SelectOnThePad();
        Assert.NotNull(Opened<UI_Oobnet_Purchase>());
    }

    [Fact]
    public void AnOobnetItemOffered_OnAPad_IsBoughtWithSelect()
    {
        AtTheOobnetsGroceries();
        // With 1000 set, the first Select offers the item and the second buys it, so the money
        // must drop.
        InventoryManager.I().money = 1000;
        SelectOnThePad();
        SelectOnThePad();
        Assert.True(InventoryManager.I().money < 1000);
    }

    [Fact]
    public void InTheWardrobe_OnAPad_TheFirstPieceIsWornWithSelect()
    {
        InPlay();
        Playing();
        PickUpAPad();
        InventoryManager.I().SendToClothingInventory((WearableItem)Item("FloppyHat"));
        Press("Grumboire");
        Click("UIManager/UI/UI_Inventory/buttons/clothing");
        // Clicking the first wardrobe tab's button is expected to leave the first piece selected
        // for the pad.
        Click(UI_Wardrobe.instance.tabs.lbh.uiList.items[0].GetComponentInChildren<UnityEngine.UI.Button>().gameObject);
        SelectOnThePad();
        Assert.Contains((WearableItem)Item("FloppyHat"), InventoryManager.I().wornItems);
    }

    [Fact]
    public void ChoosingAnOobletForACoop_OnAPad_TheFirstIsPutInWithSelect()
    {
        InPlay();
        Playing();
        PickUpAPad();
        Transform me = Player.instance.transform;
        TileStuff.TileData at = TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, me.position + me.forward * 2, true);
        TileStuff.TileObject_Furniture coop = TileStuff.TileManager.I().TryToSpawnItemOnTile(at, (PlaceableItem)Item("Oobcoop3"), 0);
        OobletStats bee = OobletManager.I().RandomFollowBaby(true, OobletSpecies.bee, default, 5);
        Frames(2, 0.05f);
        Press("Context1");
        Frames(10, 0.05f);
        Click(UI_OobCoopUI.instance.oobletList.uiList.items[0].transform.Find("btn").gameObject);
        // After the coop's ooblet row is clicked, Select takes the first ooblet in the chooser,
        // which should be the bee.
        SelectOnThePad();
        Assert.Equal(bee, coop.oobcoop_assignedOoblets[0]);
    }

    [Fact]
    public void ThePockets_OnAPad_OpenOnTheFirstCell_WhoseMenuTheMenuButtonOpens_AndSelectTakesItsFirstChoice()
    {
        InPlay();
        Playing();
        PickUpAPad();
        Pockets.Add(Item("CarootSoup"), 3);
        Press("Grumboire");
        // MenuAction opens the first cell's menu, and Select takes its first choice, eating one of
        // the three soups.
        Press("MenuAction");
        SelectOnThePad();
        Assert.Equal(2, Pockets.NumberOfThisItem(Item("CarootSoup")));
    }

    [Fact]
    public void AnOobletChosenInTheJournal_OnAPad_IsPetWithTheMenusFirstButton()
    {
        InPlay();
        Playing();
        PickUpAPad();
        OobletStats bee = OobletManager.I().RandomFollowBaby(true, OobletSpecies.bee, default, 5);
        Press("Grumboire");
        Click("UIManager/UI/UI_GrumboireModal/tabs/ooblets");
        // The first Select picks the first ooblet, and the second presses the menu's first button,
        // which should pet it.
        SelectOnThePad();
        SelectOnThePad();
        Assert.True(OobletManager.I().GetPlayerOobletByStats(bee).petToday);
    }

    [Fact]
    public void AnOobletsAccessories_OnAPad_TheFirstInThePocketsIsPutOnWithSelect()
    {
        InPlay();
        Playing();
        PickUpAPad();
        var wand = (OobletAccessory)Item("StarWand");
        Pockets.Add(wand, 1);
        // The new stats named Pip are passed to ToItsAccessories, and the wand in the pockets
        // should be the first item offered.
        var pip = new OobletStats { species = OobletSpecies.mossbun, NickName = "Pip" };
        ToItsAccessories(pip);
        SelectOnThePad();
        Assert.Contains(wand, pip.accessories);
    }

    [Fact]
    public void AChestOpenedOnAPad_ItsFirstCellIsTakenWithTheMenuButton()
    {
        InPlay();
        Playing();
        PickUpAPad();
        // Two berries are set straight into the chest's first slot.
        FurnitureAhead("Chest", SceneTag.playerHouse).contents.itms[0].SetItemAndQuantity(Item("WildBerries"), 2);
        Press("Context1");
        Frames(10, 0.05f);
        // MenuAction on the selected first cell takes the whole stack into the pockets.
        Press("MenuAction");
        Assert.Equal(2, Pockets.NumberOfThisItem(Item("WildBerries")));
    }

    [Fact]
    public void ATasksBox_OnAPad_TakesThePocketsFirstStackWithSelect()
    {
        InPlay();
        Playing();
        PickUpAPad();
        Pockets.Add(Item("WildBerries"), 2);
        DepositTest box = Ahead<DepositTest>(b => (b.townProject, b.depositRequirements.items) = (TownProjects.TownProjectTag.houseFixUp0, new[] { new Need(Item("WildBerries"), 2) }));
        Press("Context1");
        Frames(10, 0.05f);
        // The box opens with the pockets' first stack selected, and Select should deposit both
        // berries.
        SelectOnThePad();
        Assert.Equal(2, box.depositedItems.NumberOfThisItem(Item("WildBerries")));
    }

    [Fact]
    public void TheOobnetsFirstVisit_OnAPad_ThePetitionIsSignedAndLeftWithSelect()
    {
        InPlay();
        Playing();
        PickUpAPad();
        OnTheOobnets(EventChain_Oobnet.EventState.seeOobnetFirstTime, "petition");
        // Each Select is followed by 20 frames so the petition's next control is selected before
        // the next press. Three presses should sign it and leave.
        for (int i = 0; i < 3; i++)
        {
            SelectOnThePad();
            Frames(20, 0.05f);
        }
        Assert.Equal((EventChain_Oobnet.EventState.sawOobnet, GameManager.GameState.normal), (EventChain_Oobnet.GetES(), GameManager.I().currentState));
    }
}
