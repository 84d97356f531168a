/*
 * Tests static pickups as a region log records them. Each test adds a StaticPickupData to the
 * current scene's log, spawns it through StaticPickup.Spawn, and uses it by setting the player's
 * interaction target and stepping frames. The player stands at (3,0,4), where every pickup is
 * placed, with energy 10 so a forage's cost shows. Whether the log entry is gone after use tells
 * whether the region forgot the pickup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Kind = RegionLog.StaticPickupData.PickupType;

public class StaticPickupTests : UIReadyTest
{
	readonly Player player;

	public StaticPickupTests() { player = PlayerAt(new Vector3(3, 0, 4)); InventoryManager.I().currentPlayerEnergy = 10; }

	static List<RegionLog.StaticPickupData> Saved() { return RegionLog.Get(GameManager.I().WhatSceneAreWeIn()).staticPickups; }

	// A pickup as the region's log holds it, spawned as the scene loader spawns it.
	static StaticPickup Spawn(Kind kind, string item = null, int hook = -1)
	{
		// useHook is set only for a non-negative hook; -1 means no hook, so the data's own pos and
		// rot are used.
		var p = new RegionLog.StaticPickupData { pickupType = kind, item = item == null ? null : Item(item), pos = new Vector3(3, 0, 4), rot = new Vector3(0, 30, 0), useHook = hook >= 0, hook = hook };
		Saved().Add(p);
		StaticPickup.Spawn(p, SceneInfo.Get(SceneTag.mamoonia));
		return p.spawned;
	}

	void Use(StaticPickup s, int taps = 1, int btn = 0)
	{
		// Each tap sets the target again and steps two frames, and ten frames after the last tap
		// let the interaction finish.
		for (; taps > 0; taps--) { player.SetInteractionTarget(s.GetComponent<Interactable>(), null, btn); Frames(2); }
		Frames(10);
	}

	[Fact]
	public void Spawn_PlacesIt_PreciousSparkles()
	{
		StaticPickup plain = Spawn(Kind.justItem, "berry"), hooked = Spawn(Kind.justItem, "gem", 0), cactus = Spawn(Kind.justItem, "gem", 1);
		// A hooked pickup takes its position from the hook, not from the data's pos: hooks 0 and 1
		// give (12,0,5) and (8,0,9) here.
		Assert.Equal((new Vector3(3, 0, 4), new Vector3(12, 0, 5), new Vector3(8, 0, 9)), (plain.transform.position, hooked.transform.position, cactus.transform.position));
		// The plain pickup keeps the data's 30-degree yaw, while the hook 1 gem's yaw is compared
		// to two decimals.
		Assert.Equal((30f, 21321f), (Mathf.Round(plain.transform.eulerAngles.y), Mathf.Round(cactus.transform.eulerAngles.y * 100)));
		Assert.Same(Item("gem").mesh, cactus.GetComponentInChildren<MeshFilter>().sharedMesh);
		// Only the gem gets a Light, and it is enabled; the berry has none.
		Assert.Equal((null, true), (plain.GetComponentInChildren<Light>(), cactus.GetComponentInChildren<Light>().enabled));
	}

	[Fact]
	public void Forage_PocketsIt_RegionForgets()
	{
		StaticPickup s = Spawn(Kind.justItem, "berry");
		Use(s);
		// One berry is in hand, energy drops from 10 to 9, and one specific forage is counted.
		Assert.Equal((1, 9f, 1), (Held(Item("berry")), InventoryManager.I().currentPlayerEnergy, Stats.Statistics.I().GetCountOfAction(Stats.ActionType.forageableCollected_specific)));
		Assert.True(s == null && Saved().Count == 0);
	}

	[Theory]
	[InlineData(Kind.fallenBranch, "planklet")]
	[InlineData(Kind.nurnyRock, "nurny")]
	public void BranchOrRock_BreaksOnThirdTap_IntoFive(Kind kind, string reward)
	{
		StaticPickup s = Spawn(kind);
		Use(s, 2);
		Assert.True(s != null);
		Use(s);
		Assert.True(s == null && Saved().Count == 0);
		// The third tap breaks it into five pickups of the reward item and leaves three GroundPuff
		// effects, matching the three taps.
		Assert.Equal(Enumerable.Repeat(reward, 5), Object.FindObjectsOfType<PickupSpawner.Pickup>().Select(p => p.item.name));
		Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "GroundPuff(Clone)"));
	}

	[Fact]
	public void Trash_OnlyOnceCleanupIsSeen()
	{
		StaticPickup s = Spawn(Kind.trash);
		// Until the cleanup task is seen, using the trash leaves it in place; once
		// legacy_cleanupTrash is activeSeen, the same use picks it up and counts one cleanup.
		Use(s);
		Assert.True(s != null);
		TownProjectState.Get(TownProjects.TownProjectTag.legacy_cleanupTrash).status = TownProjects.TownProjectStatus.activeSeen;
		Use(s);
		Assert.Equal((1, 1), (Held(Item("TrashItem")), Stats.Statistics.I().GetCountOfAction(Stats.ActionType.cleanedUpTrash)));
	}

	[Fact]
	public void FirstButtonOnly_FullPocketsSay_EndSelf()
	{
		StaticPickup s = Spawn(Kind.justItem, "berry");
		// Button 1 does nothing to the berry, and the inventory stays empty.
		Use(s, 1, 1);
		Assert.False(InventoryManager.PlayerInv().HasStuffInside());

		// Filling every cell with stone makes the next forage refuse with the inventory-full line.
		foreach (InventoryCell c in InventoryManager.PlayerInv().itms) c.SetItemAndQuantity(Item("stone"), 1);
		Use(s);
		Assert.Equal(TextLibrary.Get().inventoryFull.ToString(), Said());
		// EndSelf removes the pickup after a frame but, unlike picking it up, keeps its log entry.
		s.EndSelf();
		Frames(1);
		Assert.True(s == null && Saved().Count == 1);
	}
}
