using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class PlaceableItemTests : G2Test
{
	[Fact]
	public void FurniturePrice_ContainerDescription()
	{
		var chest = Item<PlaceableItem>("chest");
		chest.tags = new[] { ItemTag.furniture, ItemTag.container };
		chest.basePrice = 40;
		chest.containerSize_str = "4x3";
		Equal(new[] { 40, 20, 4 }, new[] { chest.BuyPrice(), chest.BuyPrice(true), chest.ContainerColumns() });
		Equal("A container for <color=#76b532>12</color> items.", chest.GetDescription());
	}

	[Fact]
	public void RenderInWorld_PlacesItLinkedToItsData()
	{
		ItemLibrary.Get().footprints = new[] { new ItemLibrary.ItemFootprintData { tiles = new Vector2(2, 3) } };
		var lamp = Item<PlaceableItem>("lamp");
		lamp.tags = new[] { ItemTag.lamp };
		lamp.mesh = Blank<Mesh>("lamp");
		var data = new TileStuff.TileObject_Furniture(lamp, SceneTag.playerHouse, Vector3.zero, 1);
		Transform t = lamp.RenderInWorld(Vector3.one, 1, data).transform;
		Equal(Vector3.one, t.position);
		Equal(90f, t.eulerAngles.y, 2);
		var it = t.GetComponent<Interactable>();
		Same(data, ((PlacedItemInteractor)it.interactor).pwi2);
		Equal(new Vector3(2, 1, 3), it.largeItemSize);
		Equal(1.8f, it.tooltipHook.position.y - 1, 3);
	}
}
