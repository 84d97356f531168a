using TileStuff;
using UnityEngine;
using Xunit;

/// <summary>A save keeps the pieces placed in the world, and a load stands them back on their tiles.</summary>
public class SaveFurnitureTests : GameTest
{
    [Fact]
    public void ASave_KeepsAPlacedCoop_WithItsOoblet_AndALoadStandsItBack()
    {
        Vector3 placed = ACoopWithABee(out TileData at, out _).position;
        SavedAndLoadedBack();

        TileObject_Furniture coop = TileManager.I().GetTile(SceneTag.playerFarm, at.position, false).FurnitureData();
        Assert.Equal(("Oobcoop3", placed, true), (coop.item.name, coop.position, coop.interactor != null));
        OobletStats bee = coop.oobcoop_assignedOoblets[0];
        Assert.Equal((OobletSpecies.bee, coop), (bee.species, bee.MyCoop()));
        Assert.Contains(OobletManager.I().playerOoblets, p => p.stats == bee);
    }
}
