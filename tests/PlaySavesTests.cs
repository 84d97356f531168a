using UnityEngine;
using Xunit;

/// <summary>What a save keeps of what the player has done in play, reached through the game's own panels.</summary>
public class PlaySavesTests : GameTest
{
    [Fact]
    public void FurnitureBoughtOnTheOobnet_StillShowsItsNewFurnitureHint_AfterALoad()
    {
        InPlay();
        Playing();
        InventoryManager.I().money = 5000;
        OnTheOobnets(EventChain_Oobnet.EventState.sawOobnet, "furniture");
        Click(UI_OobnetFurniture.instance.list.uiList.items[0].transform.Find("btn").gameObject);
        Click("UIManager/UI/UI_Oobnet_Purchase/buy");
        Assert.True(InventoryManager.I().newFurnitureAlert);
        Press("Cancel");
        Frames(20, 0.05f);
        Press("Cancel");
        Frames(20, 0.05f);
        SavedAndLoadedBack();
        Assert.True(GameObject.Find("UIManager/UI/UI_TooltipHUD/hints/newFurniture").activeInHierarchy);
    }
}
