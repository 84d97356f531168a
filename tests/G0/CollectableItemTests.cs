using UnityEngine;
using Xunit;

public class CollectableItemTests : G0Test
{
	static T Item<T>(float price = 0, params ItemTag[] tags) where T : CollectableItem
	{
		var i = New<T>();
		(i.basePrice, i.tags) = (price, tags);
		return i;
	}

	[Fact]
	public void Prices()
	{
		var item = Item<CollectableItem>(15);
		Assert.Equal((15, 30, 15, 30, 7), (item.MerchantPrice(), item.BuyPrice(), item.BuyPrice(true), item.OobnetPrice(), Item<CollectableItem>(15, ItemTag.dontDoublePriceToBuy).BuyPrice(true)));
		data.questLibrary.plennysTierPrecentages = new[] { 50f, 200f };
		Assert.Equal((30f, 0f), (item.GotsaplopPrice(1), item.GotsaplopPrice(2)));
	}

	[Fact]
	public void Tags_Kinds_Description_Recipe()
	{
		var crop = Item<HarvestedItem>(0, ItemTag.preciousOrRare, ItemTag.WIP);
		Assert.True(crop.PreciousOrRare() && crop.IsTaggedAs(new[] { ItemTag.balloon, ItemTag.WIP }) && crop.IsGiftable() && Item<PlaceableItem>().IsPlaceable());
		Assert.False(crop.IsTaggedAs(ItemTag.balloon) || crop.DisplayNameIsPlayerFacing() || Item<DecorativeItem>().IsGiftable() || Item<SeedItem>().IsPlaceable());
		(crop.description, crop.handyProperties.integerProperty) = ("Grows [int]", 4);
		Assert.Contains("Grows <color=#6e67ff>4</color>", crop.GetDescription());
		crop.overallTag = OverallTag.trinket;
		Assert.Equal("", crop.GetDescription());
		items.allRecipes = new[] { New<CraftingRecipe>(), New<CraftingRecipe>() };
		items.allRecipes[1].outItem.itm = crop;
		Assert.Equal((items.allRecipes[1], null), (crop.GetRecipe(), Item<CollectableItem>().GetRecipe()));
	}

	[Fact]
	public void Rendering()
	{
		var item = Item<CollectableItem>();
		(item.mesh, item.shelfSizeMultiplier) = (Box(new Vector3(2, 1, 1), new Vector3(0, 2, 0)), 2f);
		Transform pivot = item.DrawOnSurface(true, 1, 3), shown = pivot.GetChild(0);
		Assert.Equal(("3", 5, 90f), (pivot.name, shown.gameObject.layer, Mathf.Round(shown.localEulerAngles.y)));
		Near(Vector3.one * 0.35f, pivot.localScale);
		Near(new Vector3(0, -1.5f, 0), shown.localPosition);
		Assert.Equal(Color.green, item.CreateForSaleMesh(1).GetComponent<MeshRenderer>().sharedMaterial.color);
	}

	[Fact]
	public void Wearing_DressesTheBody()
	{
		var body = new GameObject("body").AddComponent<WearableMesh>().transform;
		var hat = Item<WearableItem>();
		var meshes = hat.wearableProperties.wearableMeshes = new[] { new CollectableItem.WearableMesh { mesh = Blank<Mesh>("cap") },
			new CollectableItem.WearableMesh { prefab_alt = new GameObject("feather") } };
		InventoryManager.I().WearItem(hat);
		Assert.Equal(("cap", "feather"), (body.GetChild(0).name, body.GetChild(1).name));
		var coat = New<WearableItem>("", "33c9944cefcbc53498f98d0faecc7dea");
		coat.wearableProperties.wearableMeshes = meshes;
		Assert.Same(meshes[0], coat.GetWearableMeshes()[0]);
		GameManager.I().currentScene = SceneTag.playerHouse;
		Assert.Same(meshes[1], coat.GetWearableMeshes()[0]);
		body.gameObject.SetActive(false);
	}

	[Fact]
	public void InstrumentToots_BalloonFloatsOff()
	{
		var player = new GameObject("player").AddComponent<Player>();
		var horn = New<CollectableItem>("musicalInstrument");
		horn.prefabIfApplicable = new GameObject("horn");
		var use = new PlayerInteraction(null, new InventoryCell(horn, 1), 0);
		use.DetermineAction();
		use.completeAction(use);
		Assert.Equal("horn(Clone)", player.hand.GetChild(0).name);
		var balloon = Item<CollectableItem>(0, ItemTag.balloon);
		(balloon.mesh, player.transform.position) = (Blank<Mesh>("balloon"), new Vector3(0, 99, 0));
		InventoryManager.PlayerInv().Add(balloon);
		GameObject held = player.hand.Find("balloon").gameObject;
		InventoryManager.PlayerInv().ConsumeThis(balloon);
		Frames(3);
		Assert.True(held.transform.parent == null && held.transform.position.y > 99.3f);
		Frames(8);
		Assert.True(held == null);
	}
}
