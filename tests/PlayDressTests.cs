using UnityEngine;
using Xunit;

/// <summary>The player's looks, the furniture editor, chests and the ooblets' accessories as a player meets them after
/// New Game: each reached with the player's own inputs and the panels' own buttons.</summary>
public class PlayDressTests : GameTest
{
    /// <summary>The journal's inventory page, its clothing button: the wardrobe.</summary>
    static UI_Wardrobe ToTheWardrobe()
    {
        Press("Grumboire");
        Click("UIManager/UI/UI_GrumboireModal/tabs/inventory");
        Click("UIManager/UI/UI_Inventory/buttons/clothing");
        return UI_Wardrobe.instance;
    }

    [Fact]
    public void AHatPutOnInTheWardrobe_IsOnThePlayersHead()
    {
        InPlay();
        Playing();
        InventoryManager.I().SendToClothingInventory((WearableItem)Item("FloppyHat"));
        Click(ToTheWardrobe().wardrobeLbh.uiList.items[0].transform.Find("btn").gameObject);
        Assert.NotNull(Player.instance.transform.Find("allPieces/Spine/Head/floppyHat"));
    }
}
