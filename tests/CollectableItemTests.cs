/*
 * Checks items taken from the item library. It covers prices from the cost table or the base
 * price, tag and kind checks, descriptions and recipes, and how an item draws on a surface and for
 * sale. It also checks how wearing dresses a WearableMesh and two uses in the world: an instrument
 * that puts a horn in the player's hand, and a balloon that floats off once consumed.
 */
using UnityEngine;
using Xunit;

public class CollectableItemTests : ScenePathTest
{
	[Fact]
	public void Prices_FromTheCostTableOrTheBase()
	{
		CollectableItem caroot = Item<CollectableItem>("Caroot"), beetie = Item<CollectableItem>("Sweetiebeetie"), gummy = ItemLibrary.Get().gummy;
		// Caroot sells at 20 and buys at 40, or at 20 with the true flag. Sweetiebeetie sells at
		// 25 and buys at 50.
		Assert.Equal((20, 40, 20, 25, 50), (caroot.MerchantPrice(), caroot.BuyPrice(), caroot.BuyPrice(true), beetie.MerchantPrice(), beetie.BuyPrice()));
		// The gummy buys at 1, or at 0 with the flag.
		Assert.Equal((1, 0), (gummy.BuyPrice(), gummy.BuyPrice(true)));
		// Gotsaplop prices for Caroot are 10 at 0, 40 at 2 and 0 at 3.
		Assert.Equal((10f, 40f, 0f), (caroot.GotsaplopPrice(0), caroot.GotsaplopPrice(2), caroot.GotsaplopPrice(3)));
	}

	[Fact]
	public void Tags_Kinds_Description_Recipe()
	{
		var beetie = Item<CollectableItem>("Sweetiebeetie");
		// Being tagged as a list of tags holds for Sweetiebeetie, but being tagged as balloon
		// alone does not.
		Assert.True(beetie.PreciousOrRare() && beetie.IsTaggedAs(new[] { ItemTag.balloon, ItemTag.playerEat }) && beetie.IsGiftable() && Item<CollectableItem>("Hotplate").IsPlaceable());
		Assert.False(beetie.IsTaggedAs(ItemTag.balloon) || Item<CollectableItem>("StripedWallpaper").IsGiftable() || Item<CollectableItem>("CarootSeed").IsPlaceable());
		Assert.Contains("Makes <color=#6e67ff>4</color> bolts", Item<CollectableItem>("Clothplant").GetDescription());
		// An item with no description gives an empty string.
		Assert.Equal("", Item<CollectableItem>("LuckyPebble").GetDescription());
		Assert.Equal((ItemLibrary.Get().allRecipes[1], null), (Item<CollectableItem>("SweetTea").GetRecipe(), beetie.GetRecipe()));
	}

	[Fact]
	public void Rendering()
	{
		// Drawing with index 3 names the pivot "3" and shows the caroot mesh on layer 5, turned 90
		// degrees.
		Transform pivot = Item<CollectableItem>("Caroot").DrawOnSurface(true, 1, 3), shown = pivot.GetChild(0);
		Assert.Equal(("3", 5, 90f, "caroot"), (pivot.name, shown.gameObject.layer, Mathf.Round(shown.localEulerAngles.y), shown.GetComponent<MeshFilter>().sharedMesh.name));
		Assert.Equal(Color.green, Item<CollectableItem>("Caroot").CreateForSaleMesh(1).GetComponent<MeshRenderer>().sharedMaterial.color);
	}

	[Fact]
	public void Wearing_DressesTheBody_TheCoatByScene()
	{
		var body = new GameObject("body").AddComponent<WearableMesh>().transform;
		InventoryManager.I().WearItem(Item<WearableItem>("FloppyHat"));
		Assert.Equal("floppyHat", body.GetChild(0).name);
		Assert.StartsWith("HatFeather", body.GetChild(1).name);
		var coat = Item<WearableItem>("WinterCoat");
		Assert.Equal("winterCoat_outdoors", coat.GetWearableMeshes()[0].mesh.name);
		// The winter coat picks its mesh by the current scene: outdoors by default, indoors in the
		// player's house.
		GameManager.I().currentScene = SceneTag.playerHouse;
		Assert.Equal("winterCoat_indoors", coat.GetWearableMeshes()[0].mesh.name);
		body.gameObject.SetActive(false);
	}

	[Fact]
	public void InstrumentToots_BalloonFloatsOff()
	{
		var player = new GameObject("player").AddComponent<Player>();
		var use = new PlayerInteraction(null, new InventoryCell(Item<CollectableItem>("musicalInstrument"), 1), 0);
		use.DetermineAction();
		use.completeAction(use);
		Assert.Equal("TootHorn(Clone)", player.hand.GetChild(0).name);
		var balloon = Item<CollectableItem>("RedBalloon");
		// The player is raised to y 99 so the balloon's rise can be measured from a known height.
		player.transform.position = new Vector3(0, 99, 0);
		InventoryManager.PlayerInv().Add(balloon);
		// Adding the balloon puts it in the player's hand. Consuming it unparents it and sends it
		// upward, and eight frames later it is destroyed.
		GameObject held = player.hand.Find("balloon").gameObject;
		InventoryManager.PlayerInv().ConsumeThis(balloon);
		Frames(3);
		Assert.True(held.transform.parent == null && held.transform.position.y > 99.3f);
		Frames(8);
		Assert.True(held == null);
	}
}
