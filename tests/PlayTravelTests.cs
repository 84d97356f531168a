using UnityEngine;
using Xunit;

/// <summary>Getting about after New Game, and an ooblet's life from a bulb planted on the farm.</summary>
public class PlayTravelTests : GameTest
{
    [Fact]
    public void AnOobletBulbPlanted_ShowsOnItsPlot()
    {
        InPlay();
        Playing();
        Transform me = Player.instance.transform;
        var tile = TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, me.position + me.forward * 1.5f, true);
        tile.status = TileStatus.farm;
        InventoryManager.I().SelectedHotbarItem().SetItemAndQuantity(Item("GleamyBeeBulb"), 1);
        Frames(2, 0.05f);
        Press("Context1");
        Frames(40, 0.05f);
        Assert.Equal("oobletBulb_sprout", Assert.Single(tile.tileInWorld.GetComponentsInChildren<MeshFilter>()).sharedMesh.name);
    }
}
