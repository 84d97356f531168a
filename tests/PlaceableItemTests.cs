/*
 * Checks that a placeable item's data and its placement in the world agree. A chest's prices,
 * column count, description and container flag are compared against a lamp's. RenderInWorld is
 * then expected to put a lamp at the given position and turn, link its interactor to the furniture
 * record passed in, and size a large item's interactable from its footprint.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class PlaceableItemTests : SpawnedPlayerTest
{
	[Fact]
	public void FurniturePrice_ContainerDescription()
	{
		var chest = Item<PlaceableItem>("Chest");
		Equal(new[] { 40, 20, 4 }, new[] { chest.BuyPrice(), chest.BuyPrice(true), chest.ContainerColumns() });
		Equal("A container for <color=#76b532>12</color> items.", chest.GetDescription());
		Equal((true, false), (chest.IsContainer(), Item<PlaceableItem>("lamp").IsContainer()));
	}

	[Fact]
	public void RenderInWorld_PlacesItLinkedToItsData()
	{
		var lamp = Item<PlaceableItem>("lamp");
		var data = new TileStuff.TileObject_Furniture(lamp, SceneTag.playerHouse, Vector3.zero, 1);
		Transform t = lamp.RenderInWorld(Vector3.one, 1, data).transform;
		Equal(Vector3.one, t.position);
		// The rotation argument 1 is expected to come out as 90 degrees of yaw, to two decimal
		// places.
		Equal(90f, t.eulerAngles.y, 2);
		var it = t.GetComponent<Interactable>();
		Same(data, ((PlacedItemInteractor)it.interactor).pwi2);
		Equal(1.8f, it.tooltipHook.position.y - 1, 3);
		var chest = Item<PlaceableItem>("Chest");
		it = chest.RenderInWorld(Vector3.zero, 0, new TileStuff.TileObject_Furniture(chest, SceneTag.playerHouse, Vector3.zero, 0)).GetComponent<Interactable>();
		Equal(ItemLibrary.Get().GetFootprint(chest.size_n).GetWorldSize(), it.largeItemSize);
	}
}
