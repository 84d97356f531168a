using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Kind = RegionLog.StaticPickupData.PickupType;

public class StaticPickupTests : G3Test
{
	readonly Player player;

	public StaticPickupTests() { player = PlayerAt(new Vector3(3, 0, 4)); }

	static List<RegionLog.StaticPickupData> Saved() { return RegionLog.Get(GameManager.I().WhatSceneAreWeIn()).staticPickups; }

	static StaticPickup Spawn(Kind kind, CollectableItem item = null, SceneInfo si = null)
	{
		var p = new RegionLog.StaticPickupData { pickupType = kind, item = item, pos = new Vector3(3, 0, 4), rot = new Vector3(0, 30, 0), useHook = si != null, hook = 1 };
		Saved().Add(p);
		StaticPickup.Spawn(p, si);
		return p.spawned;
	}

	void Use(StaticPickup s, int taps = 1, int btn = 0)
	{
		for (; taps > 0; taps--) { player.SetInteractionTarget(s.GetComponent<Interactable>(), null, btn); Frames(2); }
		Frames(10);
	}

	[Fact]
	public void Spawn_PlacesIt_PreciousSparkles()
	{
		(lib.sparklePrefab, audio.sparkleSound) = (new GameObject("sparkles", typeof(Light)), new GameObject("sound"));
		var si = New<SceneInfo>();
		si.growthHooks = new[] { null, new SceneInfo.GrowthHook { position = new Vector3(8, 0, 9), newType = SceneDataLibrary.GrowthPreset.mamooniaCactus } };
		CollectableItem gem = Item("gem", ItemTag.preciousOrRare), odd = Item("odd", ItemTag.preciousOrRare);
		odd.referenceUUID = "37591f8f8ce3ee0478be7184ce2ffc26";
		StaticPickup plain = Spawn(Kind.justItem, Item("berry")), cactus = Spawn(Kind.justItem, gem, si), dim = Spawn(Kind.justItem, odd);
		Assert.Equal((new Vector3(3, 0, 4), new Vector3(8, 0, 9), 21321f), (plain.transform.position, cactus.transform.position, Mathf.Round(cactus.transform.eulerAngles.y * 100)));
		Assert.Same(gem.mesh, cactus.GetComponentInChildren<MeshFilter>().sharedMesh);
		Assert.Equal((null, true, false), (plain.GetComponentInChildren<Light>(), cactus.GetComponentInChildren<Light>().enabled, dim.GetComponentInChildren<Light>().enabled));
	}

	[Fact]
	public void Forage_PocketsIt_RegionForgets()
	{
		var berry = Item("berry");
		InventoryManager.I().currentPlayerEnergy = 10;
		StaticPickup s = Spawn(Kind.justItem, berry);
		Use(s);
		Assert.Equal((1, 9f, 1), (Held(berry), InventoryManager.I().currentPlayerEnergy, Stats.Statistics.I().GetCountOfAction(Stats.ActionType.forageableCollected_specific)));
		Assert.True(s == null && Saved().Count == 0);
	}

	[Theory]
	[InlineData(Kind.fallenBranch, "planklet")]
	[InlineData(Kind.nurnyRock, "nurny")]
	public void BranchOrRock_BreaksOnThirdTap_IntoFive(Kind kind, string reward)
	{
		Item("planklet");
		items.rocks = new CollectableItem[] { items.nurny = Item<NurnyItem>("nurny") };
		items.fallenTreeBranches = new[] { Blank<Mesh>("branch") };
		lib.graphicsLibrary.groundPuff_forRock = new GameObject("puff");
		StaticPickup s = Spawn(kind);
		Use(s, 2);
		Assert.True(s != null);
		Use(s);
		Assert.True(s == null && Saved().Count == 0);
		Assert.Equal(Enumerable.Repeat(reward, 5), Object.FindObjectsOfType<PickupSpawner.Pickup>().Select(p => p.item.name));
		Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "puff(Clone)"));
	}

	[Fact]
	public void Trash_OnlyOnceCleanupIsSeen()
	{
		var trash = Item("TrashItem");
		items.trashMeshes = new[] { Blank<Mesh>("can") };
		StaticPickup s = Spawn(Kind.trash);
		Use(s);
		Assert.True(s != null);
		TownProjectState.Get(TownProjects.TownProjectTag.legacy_cleanupTrash).status = TownProjects.TownProjectStatus.activeSeen;
		Use(s);
		Assert.Equal((1, 1), (Held(trash), Stats.Statistics.I().GetCountOfAction(Stats.ActionType.cleanedUpTrash)));
	}

	[Fact]
	public void FirstButtonOnly_FullPocketsSay_EndSelf()
	{
		var says = Bubble();
		StaticPickup s = Spawn(Kind.justItem, Item("berry"));
		Use(s, 1, 1);
		Assert.False(InventoryManager.PlayerInv().HasStuffInside());

		foreach (InventoryCell c in InventoryManager.PlayerInv().itms) c.SetItemAndQuantity(Item("stone"), 1);
		Use(s);
		Assert.Equal(TextLibrary.Get().inventoryFull.ToString(), says());
		s.EndSelf();
		Frames(1);
		Assert.True(s == null && Saved().Count == 1);
	}
}
