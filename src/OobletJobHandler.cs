using System.Collections.Generic;
using TileStuff;

/// <summary>
/// The work of coop ooblets, one step per game tick: a job is chosen, the ooblet walks to it, works at it,
/// and is done. A job on a tile marks the tile, so the player can't use it meanwhile.
/// </summary>
public static class OobletJobHandler
{
	public const int ticksToWalk = 2;
	public const int ticksToWork = 3;
	public const int ticksToWander = 4;

	/// <summary>
	/// Ticks left in the step a job is at (walking or working).
	/// </summary>
	static Dictionary<PlayerOoblet.OobletJob, int> ticksLeft = new Dictionary<PlayerOoblet.OobletJob, int>();

	public static bool TileHasJob(TileData tile)
	{
		return tile != null && !PlayerOoblet.OobletJob.IsNull(tile.oobletJobOnThisTile);
	}

	public static void TickWork(OobletStats ooblet)
	{
		if (ooblet == null)
			return;
		if (ooblet.status != OobletStats.Status.oobcoop && ooblet.status != OobletStats.Status.oobcoop_new)
		{
			if (ooblet.job != null)
				EndJob(ooblet);
			return;
		}
		PlayerOoblet.OobletJob job = ooblet.job;
		if (job == null)
		{
			job = new PlayerOoblet.OobletJob();
			job.belongsTo = ooblet;
			job.jobType = OobletJobType.none;
			job.jobState = PlayerOoblet.OobletJobState.choose;
			ooblet.job = job;
		}
		int left;
		ticksLeft.TryGetValue(job, out left);
		switch (job.jobState)
		{
			case PlayerOoblet.OobletJobState.choose:
				Choose(job);
				break;
			case PlayerOoblet.OobletJobState.chosen:
				ticksLeft[job] = job.jobType == OobletJobType.wander ? ticksToWander : ticksToWalk;
				job.jobState = PlayerOoblet.OobletJobState.moving;
				break;
			case PlayerOoblet.OobletJobState.moving:
				if (left > 1)
				{
					ticksLeft[job] = left - 1;
					break;
				}
				job.jobState = job.jobType == OobletJobType.wander ? PlayerOoblet.OobletJobState.done : PlayerOoblet.OobletJobState.at;
				break;
			case PlayerOoblet.OobletJobState.at:
				ticksLeft[job] = ticksToWork;
				job.jobState = PlayerOoblet.OobletJobState.doing;
				break;
			case PlayerOoblet.OobletJobState.doing:
				if (left > 1)
				{
					ticksLeft[job] = left - 1;
					break;
				}
				DoJob(job);
				job.jobState = PlayerOoblet.OobletJobState.done;
				break;
			case PlayerOoblet.OobletJobState.done:
			case PlayerOoblet.OobletJobState.cancel:
				EndJob(ooblet);
				break;
		}
	}

	/// <summary>
	/// A job already placed on a tile (its jobLocation_tile set) is kept if the tile still needs it and the
	/// coop can do it; otherwise a tile in the coop's area that needs such a job is taken, or the ooblet wanders.
	/// </summary>
	static void Choose(PlayerOoblet.OobletJob job)
	{
		TileData tile = job.jobLocation_tile != null ? job.jobLocation_tile : FindWork(job);
		if (tile != null && CanWork(job, tile))
		{
			job.jobType = JobFor(tile);
			job.jobLocation_tile = tile;
			job.jobLocation_scene = tile.scene;
			job.jobLocation_position = tile.position;
			tile.oobletJobOnThisTile = job;
		}
		else
		{
			job.jobType = OobletJobType.wander;
			job.jobLocation_tile = null;
		}
		job.jobState = PlayerOoblet.OobletJobState.chosen;
	}

	static TileData FindWork(PlayerOoblet.OobletJob job)
	{
		TileObject_Furniture coop = job.belongsTo.MyCoop();
		if (coop == null)
			return null;
		foreach (TileData t in TileManager.I().tiles)
		{
			if (TileManager.InArea(coop, t) && CanWork(job, t))
				return t;
		}
		return null;
	}

	static bool CanWork(PlayerOoblet.OobletJob job, TileData tile)
	{
		return CoopCan(job.belongsTo, JobFor(tile)) && (tile.oobletJobOnThisTile == null || tile.oobletJobOnThisTile == job);
	}

	/// <summary>
	/// What the tile needs, as the player would do it: weeds cleared, a ripe crop harvested (not an ooblet bulb),
	/// a bare plot planted (by a coop given seeds), a dry growing crop watered.
	/// </summary>
	static OobletJobType JobFor(TileData tile)
	{
		if (tile.IsWeedy())
			return OobletJobType.weed;
		if (tile.status != TileStatus.farm)
			return OobletJobType.none;
		TileObject_Farm farm = tile.FarmData();
		if (farm.IsRipe())
			return farm.IsOobletBulb() ? OobletJobType.none : OobletJobType.harvest;
		if (farm.seed == null)
			return OobletJobType.plant;
		return !farm.watered && !farm.frozen ? OobletJobType.water : OobletJobType.none;
	}

	static bool CoopCan(OobletStats ooblet, OobletJobType type)
	{
		TileObject_Furniture coop = ooblet.MyCoop();
		return coop != null && coop.PossibleJobs().Contains(type) && (type != OobletJobType.plant || coop.HasSeeds());
	}

	static void DoJob(PlayerOoblet.OobletJob job)
	{
		TileData tile = job.jobLocation_tile;
		if (tile == null)
			return;
		if (job.jobType == OobletJobType.weed)
			tile.BecomeNotWeedy(null);
		if (job.jobType == OobletJobType.water)
			tile.FarmData().watered = true;
		if (job.jobType == OobletJobType.harvest)
			tile.FarmData().OobletHarvest();
		if (job.jobType == OobletJobType.plant)
			tile.FarmData().OobletPlant(job.belongsTo.MyCoop());
		tile.RefreshInteractor();
	}

	static void EndJob(OobletStats ooblet)
	{
		PlayerOoblet.OobletJob job = ooblet.job;
		if (job != null)
		{
			ticksLeft.Remove(job);
			if (job.jobLocation_tile != null && job.jobLocation_tile.oobletJobOnThisTile == job)
				job.jobLocation_tile.oobletJobOnThisTile = null;
		}
		ooblet.job = null;
	}
}
