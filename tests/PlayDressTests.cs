using UnityEngine;
using Xunit;

/// <summary>The player's looks, the furniture editor, chests and the ooblets' accessories as a player meets them after
/// New Game: each reached with the player's own inputs and the panels' own buttons.</summary>
public class PlayDressTests : GameTest
{
    static GameObject Button(ListBehaviourHandler list, int row)
    {
        return list.uiList.items[row].GetComponentInChildren<UnityEngine.UI.Button>().gameObject;
    }

    /// <summary>The journal's inventory page, its clothing button: the wardrobe, on its tab of all clothes.</summary>
    static UI_Wardrobe ToTheWardrobe()
    {
        Press("Grumboire");
        Click("UIManager/UI/UI_GrumboireModal/tabs/inventory");
        Click("UIManager/UI/UI_Inventory/buttons/clothing");
        Click(Button(UI_Wardrobe.instance.tabs.lbh, 0));
        return UI_Wardrobe.instance;
    }

    [Fact]
    public void AHatPutOnInTheWardrobe_IsOnThePlayersHead()
    {
        InPlay();
        Playing();
        InventoryManager.I().SendToClothingInventory((WearableItem)Item("FloppyHat"));
        Click(Button(ToTheWardrobe().wardrobeLbh, 0));
        Assert.NotNull(Player.instance.transform.Find("allPieces/Spine/Head/floppyHat"));
    }

    [Fact]
    public void AtTheSalonChair_AHatOn_ThePlayerIsToldToTakeItOff()
    {
        InPlay();
        Playing();
        InventoryManager.I().SendToClothingInventory((WearableItem)Item("FloppyHat"));
        Click(Button(ToTheWardrobe().wardrobeLbh, 0));
        Press("Cancel");
        Frames(20, 0.05f);
        Ahead<HairLauncher>();
        Press("Context1");
        Assert.Null(Opened<UI_HairChooser_New>());
        Assert.Equal("I should take off my hat first...", UI_ErrorTip.instance.textContainer.text);
    }

    [Fact]
    public void ABagTakenOffInTheWardrobe_TakesItsPocketsAway()
    {
        InPlay();
        Playing();
        InventoryManager.PlayerInv().Add(Item("Satchel"), 1);
        UI_Wardrobe wardrobe = ToTheWardrobe();
        Click(Button(wardrobe.wardrobeLbh, 0));
        Assert.Equal(14, InventoryManager.PlayerInv().itms.Count);
        Click(Button(wardrobe.wardrobeLbh, 0));
        Assert.Equal(10, InventoryManager.PlayerInv().itms.Count);
    }

    /// <summary>In play in the fixed-up house, that piece bought.</summary>
    static void InTheHouseWith(string item)
    {
        InPlay();
        WorldItemManager.I().playerHouse.repaired = true;
        GoTo(SceneTag.playerHouse);
        Playing();
        InventoryManager.I().SendToFurnitureInventory(Item(item));
    }

    /// <summary>Decorate, and the first row of the furniture tab: the piece is held to be set down.</summary>
    static void HoldTheFirstPiece()
    {
        Press("Decorate");
        Frames(10, 0.05f);
        Click(Button(UI_NewFurnitureEditor.instance.tabs.lbh, 0));
        Click(Button(UI_NewFurnitureEditor.instance.furnitureList, 0));
    }

    /// <summary>The first piece of the furniture tab set down where the cursor is, and decorating ended.</summary>
    static void PlaceTheFirstPiece()
    {
        HoldTheFirstPiece();
        Press("Context1");
        Press("Cancel");
        Frames(10, 0.05f);
    }

    [Fact]
    public void ALampPlacedInTheHouse_IsSwitchedOffWithTheContextButton()
    {
        InTheHouseWith("lamp");
        PlaceTheFirstPiece();
        TileStuff.TileObject_Furniture lamp = TileStuff.TileManager.I().furniture[0];
        Press("Context1");
        Assert.False(lamp.interactor.GetComponentInChildren<Light>(true).enabled);
    }

    [Fact]
    public void AnArmchair_StandsOnTheRugPlacedInTheHouse()
    {
        InTheHouseWith("RoundRug");
        PlaceTheFirstPiece();
        InventoryManager.I().SendToFurnitureInventory(Item("Armchair"));
        PlaceTheFirstPiece();
        Assert.Equal(2, TileStuff.TileManager.I().furniture.Count);
    }

    [Fact]
    public void WhileDecorating_ThePlayerWalksThePieceToWhereItIsSetDown()
    {
        InTheHouseWith("Armchair");
        HoldTheFirstPiece();
        Rewired.ReInput.players.GetPlayer(0).SetAxis("Horizontal Movement", 1f);
        Frames(20, 0.05f);
        Rewired.ReInput.players.GetPlayer(0).SetAxis("Horizontal Movement", 0f);
        Press("Context1");
        Assert.True(TileStuff.TileManager.I().furniture[0].position.x > 3f);
    }
}
