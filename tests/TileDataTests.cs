/*
 * Tests one farm tile at (2,0,3), fetched from TileManager with the current scene set to the
 * player farm. Act builds a PlayerInteraction on the shared hand cell, lets the tile choose the
 * action, and completes it unless told not to. Tests can then read the chosen action's name, cost
 * and delay.
 */
using TileStuff;
using UnityEngine;
using Xunit;
using Layer = PlaceableItem.PlaceableLayer;

public class TileDataTests : UIReadyTest
{
	readonly TileData tile;
	readonly InventoryCell hand = new InventoryCell();

	public TileDataTests()
	{
		GameManager.I().currentScene = SceneTag.playerFarm;
		tile = TileManager.I().GetTile(SceneTag.playerFarm, new Vector3(2, 0, 3), true);
	}

	PlayerInteraction Act(int btn, bool complete = true)
	{
		// The interaction has no target object, so the tile alone picks the action from the hand
		// and the button.
		var i = new PlayerInteraction(null, hand, btn);
		tile.DetermineAction(i);
		if (complete) i.Complete();
		return i;
	}

	[Fact]
	public void PullingWeeds_ClearsThem()
	{
		tile.BecomeWeedy();
		PlayerInteraction i = Act(0);
		Assert.False(tile.IsWeedy());
		Assert.Equal(("harvesting", 1f, 0.6f), (i.animationTag, i.energyCost, i.delay));
		Assert.Equal(1, Stats.Statistics.I().GetCountOfAction(Stats.ActionType.tileWeeded));
		Assert.NotNull(GameObject.Find("DeWeedFX(Clone)"));
	}

	[Fact]
	public void HoeTills_PieceIsPlaced_ThenPassesOn()
	{
		hand.SetItemAndQuantity(Item("hoe"), 1);
		Act(0);
		Assert.Equal(TileStatus.farm, tile.status);
		hand.SetItemAndQuantity(Item("seed"), 2);
		Act(0);
		Assert.Same(Item("seed"), tile.FarmData().seed);

		tile.status = TileStatus.empty;
		hand.SetItemAndQuantity(Item("lamp"), 2);
		// With lamps in hand, button 1 chooses RotateObject without placing anything. Button 0
		// then places one, making the tile furniture and leaving one of the two lamps.
		Assert.Equal(("RotateObject", TileStatus.empty), (Act(1).completeAction.Method.Name, tile.status));
		Act(0);
		Assert.Equal((TileStatus.furniture, 1), (tile.status, hand.amt));
		hand.FullyDeplete();
		// With an empty hand on the lamp's tile the action becomes ToggleLamp, which is left
		// uncompleted.
		Assert.Equal("ToggleLamp", Act(0, false).completeAction.Method.Name);
	}

	[Fact]
	public void OobletJob_BlocksTheTile()
	{
		var ooblet = new OobletStats();
		ooblet.job = tile.oobletJobOnThisTile = new PlayerOoblet.OobletJob { jobType = OobletJobType.weed, belongsTo = ooblet };
		tile.BecomeWeedy();
		// While an ooblet's weed job is on the tile, button 1 gives no action, and button 0 only
		// says the tile is busy, leaving the weeds in place.
		Assert.Null(Act(1).completeAction);
		Act(0);
		Assert.Equal((true, "An ooblet is doing something here!"), (tile.IsWeedy(), Said()));
		tile.CancelOobletJob();
		// The ?? result is null only when CancelOobletJob has cleared both the tile's job and the
		// ooblet's.
		Assert.Null(tile.oobletJobOnThisTile ?? ooblet.job);
	}

	[Fact]
	public void Tick_GrowsCountsAndSpreadsWeeds()
	{
		// The fixed seed keeps Weedy's counts repeatable. Each call ticks 100000 fresh tiles once
		// at the given day and tick and counts how many turn weedy.
		Random.InitState(3);
		int Weedy(int day, int tick, SceneTag scene = SceneTag.playerFarm)
		{
			(GameManager.I().day, GameManager.I().timeOfDayInTicks) = (day, tick);
			int n = 0;
			for (int k = 0; k < 100000; k++) { var t = new TileData { scene = scene }; t.Tick(); if (t.IsWeedy()) n++; }
			return n;
		}
		// The day-4 range lies above the day-1 range, and the cafe and tick 401 must both give
		// none.
		Assert.InRange(Weedy(1, 400), 5, 22);
		Assert.InRange(Weedy(4, 400), 24, 52);
		Assert.Equal(0, Weedy(4, 400, SceneTag.cafe) + Weedy(4, 401));

		TileData side = TileManager.I().GetTile(SceneTag.playerFarm, tile.position + Vector3.right, true);
		tile.BecomeWeedy();
		// 721 ticks on a weedy tile give weediness 721, one per tick, and make it super weedy, yet
		// the right-hand neighbour stays clear at that tick.
		for (int k = 0; k < 721; k++) tile.Tick();
		Assert.Equal((true, 721, false), (tile.IsSuperWeedy(), tile.weediness, side.IsWeedy()));
		// Back at tick 400, ticking goes on, for at most 20000 ticks, until the weeds spread to
		// the neighbour.
		GameManager.I().timeOfDayInTicks = 400;
		for (int k = 0; k < 20000 && !side.IsWeedy(); k++) tile.Tick();
		Assert.True(side.IsWeedy());
	}

	[Fact]
	public void SubTiles_HoldPiecesPerLayer()
	{
		var stool = (PlaceableItem)Item("stool");
		// a and b sit a quarter tile either side in x and a quarter forward in z, so each lands in
		// its own sub-tile. b moved back 0.5 in z is a third sub-tile, which stays free.
		Vector3 a = tile.position + new Vector3(-0.25f, 0, 0.25f), b = tile.position + new Vector3(0.25f, 0, 0.25f);
		var first = TileManager.I().TryToSpawnItemAt(SceneTag.playerFarm, a, stool, 0);
		var second = TileManager.I().TryToSpawnItemAt(SceneTag.playerFarm, b, stool, 0);
		Assert.Equal((true, false, false), (tile.SubTileIsOcc(a, Layer.normal), tile.SubTileIsOcc(a, Layer.rug), tile.SubTileIsOcc(b - new Vector3(0, 0, 0.5f), Layer.normal)));
		// Removing one stool leaves the tile as furniture while the other stool remains, and
		// removing both empties it.
		TileManager.I().RemoveFurniture(first);
		Assert.Equal(TileStatus.furniture, tile.status);
		TileManager.I().RemoveFurniture(second);
		Assert.Equal(TileStatus.empty, tile.status);
	}
}
