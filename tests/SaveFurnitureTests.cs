using TileStuff;
using UnityEngine;
using Xunit;

/// <summary>A save keeps the pieces placed in the world, and a load stands them back on their tiles.</summary>
public class SaveFurnitureTests : GameTest
{
    [Fact]
    public void ASave_KeepsAPlacedCoop_WithItsOoblet_AndALoadStandsItBack()
    {
        InPlay();
        Playing();
        Transform me = Player.instance.transform;
        TileData at = TileManager.I().GetTile(SceneTag.playerFarm, me.position + me.forward * 2, true);
        Vector3 placed = TileManager.I().TryToSpawnItemOnTile(at, (PlaceableItem)Item("Oobcoop3"), 0).position;
        OobletManager.I().RandomFollowBaby(true, OobletSpecies.bee, default, 5);
        Frames(2, 0.05f);
        Press("Context1");
        Frames(10, 0.05f);
        Click(UI_OobCoopUI.instance.oobletList.uiList.items[0].transform.Find("btn").gameObject);
        Click(UI_GenericOobletList.instance.list.list.uiList.items[0].transform.Find("btn").gameObject);
        Press("Cancel");
        Frames(65, 1f);
        EngineLoop.Reset();
        EngineLoop.StartPlayer();
        ToTheMenu(false);
        Click(MainMenuButtons + "load", 40);
        Click(Opened<UI_MultisaveLoadGame>().saves.items[0].transform.Find("btn").gameObject, 40);

        TileObject_Furniture coop = TileManager.I().GetTile(SceneTag.playerFarm, at.position, false).FurnitureData();
        Assert.Equal(("Oobcoop3", placed, true), (coop.item.name, coop.position, coop.interactor != null));
        OobletStats bee = coop.oobcoop_assignedOoblets[0];
        Assert.Equal((OobletSpecies.bee, coop), (bee.species, bee.MyCoop()));
        Assert.Contains(OobletManager.I().playerOoblets, p => p.stats == bee);
    }
}
