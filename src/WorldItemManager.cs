using System;
using UnityEngine;

/// <summary>
/// The player's buildings and what lies about the world: the house and shop with their decor, the turn of the
/// next placed item, and the goodies weeding turns up.
/// </summary>
public class WorldItemManager : ManagerSingleton<WorldItemManager>
{
	/// <summary>
	/// The crops. Cast from numbers (logged actions), so the values run 0..n-1.
	/// </summary>
	public enum CropTag
	{
		sweetiebeetie,
		caroot,
		muz,
		clothplant,
		pompadoot,
		flooti,
		lopauliflower,
		springbean,
		zinooka,
		bubblesprouts,
		oobletBulb,
	}

	/// <summary>
	/// A building of the player's (the house, the shop): its size, its repair and its decor.
	/// </summary>
	[Serializable]
	public class PlayerBuildingTemplate
	{
		public int buildingSize = 1;
		public bool repaired;
		public DecorativeItem outerWalls_covering;
		public DecorativeItem floorA, floorB, floorC;
		public DecorativeItem wallpaperA, wallpaperB, wallpaperC;

		/// <summary>
		/// 0 when the house upgrade item can be bought; -1 the house is that big already, -2 the size before it
		/// comes first, -3 the house must be repaired first.
		/// </summary>
		public static int CanBuyThisUpgrade(CollectableItem upgrade)
		{
			PlayerBuildingTemplate house = ManagerSingleton<WorldItemManager>.I().playerHouse;
			if (!house.repaired) return -3;
			int targetSize = Array.IndexOf(DataLibrary.Get().worldLibrary.houseUpgrades, upgrade) + 2;
			if (targetSize < 2) return 0;
			if (house.buildingSize >= targetSize) return -1;
			if (house.buildingSize < targetSize - 1) return -2;
			return 0;
		}
	}

	public PlayerBuildingTemplate playerHouse = new PlayerBuildingTemplate();
	public PlayerBuildingTemplate playerShop = new PlayerBuildingTemplate();

	/// <summary>
	/// Quarter turns (0..3) of the next item placed.
	/// </summary>
	public int nextPlacedItemRotation;

	/// <summary>
	/// Now and then a weeded tile gives something.
	/// </summary>
	public void WeedGoodies(Vector3 position, SceneTag scene)
	{
		WorldLibrary lib = DataLibrary.Get().worldLibrary;
		if (lib.weedGoodies == null || lib.weedGoodies.Length == 0) return;
		if (UnityEngine.Random.value > lib.weedGoodieChance) return;
		CollectableItem goodie = lib.weedGoodies[UnityEngine.Random.Range(0, lib.weedGoodies.Length)];
		PickupSpawner.I().ItemExplosion_New(goodie, 1, position);
	}

	/// <summary>
	/// A debug fill of the farm: the harvest of each crop given springs up by the player.
	/// </summary>
	public void AutoGrow(CropTag[] crops, bool includeOobletBulbs)
	{
		if (crops == null || !Player.HasInstance) return;
		for (int i = 0; i < crops.Length; i++)
		{
			if (crops[i] == CropTag.oobletBulb && !includeOobletBulbs) continue;
			PickupSpawner.I().ItemExplosion_New(FullItemLibrary.Get().GetCropItem(crops[i]), 1, Player.instance.transform.position);
		}
	}

	/// <summary>
	/// A scene has loaded: the player's buildings in it wear their decor, as the furniture editor leaves them.
	/// </summary>
	public void RenderPlayerBuildings(SceneTag scene)
	{
		if (scene == SceneTag.playerHouse)
			RenderPlayerHouseInterior(playerHouse);
		else if (scene == SceneTag.playerShop)
			RenderPlayerShopInterior();
		else if (scene == SceneTag.playerFarm || scene == SceneTag.playerFarmExpansion)
			RenderPlayerHouse(playerHouse);
	}

	public void RenderPlayerHouse(PlayerBuildingTemplate house)
	{
		RenderDecor("outerWalls", house.outerWalls_covering);
	}

	public void RenderPlayerHouseInterior(PlayerBuildingTemplate house)
	{
		RenderInterior(house);
	}

	/// <summary>
	/// The shop wears one floor and one wallpaper throughout: the ones PlayerShopManager keeps.
	/// </summary>
	public void RenderPlayerShopInterior()
	{
		PlayerShopManager shop = ManagerSingleton<PlayerShopManager>.I();
		playerShop.floorA = playerShop.floorB = playerShop.floorC = shop.shopFlooring;
		playerShop.wallpaperA = playerShop.wallpaperB = playerShop.wallpaperC = shop.shopWallpaper;
		RenderInterior(playerShop);
	}

	void RenderInterior(PlayerBuildingTemplate b)
	{
		RenderDecor("floorA", b.floorA);
		RenderDecor("floorB", b.floorB);
		RenderDecor("floorC", b.floorC);
		RenderDecor("wallpaperA", b.wallpaperA);
		RenderDecor("wallpaperB", b.wallpaperB);
		RenderDecor("wallpaperC", b.wallpaperC);
	}

	/// <summary>
	/// The surface of the scene named so wears the decor, or its own look when there is none.
	/// </summary>
	void RenderDecor(string surface, DecorativeItem decor)
	{
		GameObject go = GameObject.Find(surface);
		if (go == null) return;
		MeshRenderer mr = go.GetComponent<MeshRenderer>();
		if (mr == null) return;
		if (decor != null)
			decor.RenderWallpaperOnMesh(GraphicsLibrary.Get(), mr);
		else
			mr.materials = new Material[] { mr.sharedMaterial };
	}
}
