using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's ooblets and the others that walk with the player: makes their bodies (follow babies, home
/// buddies, guests lent by an NPC or the wildlands), counts the entourage, and holds what the wildlands keep.
/// </summary>
public class OobletManager : ManagerSingleton<OobletManager>
{
	/// <summary>
	/// Counts the seconds from when it is made.
	/// </summary>
	public class Timeout
	{
		float start;

		public Timeout()
		{
			start = Time.time;
		}

		public bool TimedOut(float seconds)
		{
			return Time.time - start >= seconds;
		}
	}

	public const int maxFollowBabies = 8;
	public int maxPlayerOoblets = 30;

	public List<PlayerOoblet> playerOoblets = new List<PlayerOoblet>();
	public List<OobletStats> depositedOobletsInWildlands = new List<OobletStats>();
	/// <summary>
	/// The ooblet hidden for today's find-an-ooblet wildlands challenge.
	/// </summary>
	public OobletStats hidingWildlandsOoblet;
	public bool playerCancelledBattle;

	/// <summary>
	/// Ooblets that follow the player for someone else, whose they are (an NPC's name, or "wildlands") and who
	/// they are, side by side.
	/// </summary>
	public List<GameObject> guestOoblets = new List<GameObject>();
	public List<string> guestOobOwners = new List<string>();
	public List<OobletStats> guestOobStats = new List<OobletStats>();

	Transform pettingHelper_oob;

	// --- the player's ooblets ---

	public PlayerOoblet GetPlayerOobletByStats(OobletStats stats)
	{
		for (int i = 0; i < playerOoblets.Count; i++)
		{
			if (playerOoblets[i] != null && playerOoblets[i].stats == stats)
				return playerOoblets[i];
		}
		return null;
	}

	public int MaxPlayerOoblets()
	{
		return maxPlayerOoblets;
	}

	public bool RoomInPlayerOoblets()
	{
		return playerOoblets.Count < MaxPlayerOoblets();
	}

	/// <summary>
	/// The ooblet becomes the player's (it stays where it is); it is logged as owned.
	/// </summary>
	public PlayerOoblet MakePlayerOoblet_Existing(OobletStats stats)
	{
		PlayerOoblet po = GetPlayerOobletByStats(stats);
		if (po != null)
			return po;
		po = new PlayerOoblet(stats);
		playerOoblets.Add(po);
		Stats.LoggedOoblet.LogOwned(stats);
		return po;
	}

	/// <summary>
	/// A new ooblet for the player, following at once: of the species and rarity given when specific is set,
	/// else of a random species the player can meet (or the developer settings' species, when forced).
	/// </summary>
	public OobletStats RandomFollowBaby(bool specific, OobletSpecies species, OobletSpeciesData.SpeciesVariation.Rarity rarity, int level, int xp = 0)
	{
		if (!specific)
		{
			DeveloperSettings dev = DeveloperSettings.Get();
			if (dev != null && dev.whenChoosingRandomOobletForceSpecies)
			{
				species = dev.species;
			}
			else
			{
				List<OobletSpecies> all = OobletLibrary.Get().AppropriateOoblets();
				if (all.Count > 0)
					species = all[Random.Range(0, all.Count)];
			}
		}
		OobletStats template = OobletLibrary.Get().GetOobletType(species);
		if (template == null)
			return null;
		OobletStats stats = template.Clone();
		stats.rarity = rarity;
		stats.level = level;
		stats.XP = xp;
		if (string.IsNullOrEmpty(stats.NickName))
			stats.NickName = OobletSpeciesData.Get(species) != null ? OobletSpeciesData.Get(species).visualName : species.ToString();
		PlayerOoblet po = MakePlayerOoblet_Existing(stats);
		if (Player.HasInstance)
			po.InstanceAsFollowBaby(Player.instance.transform);
		return stats;
	}

	// --- bodies ---

	public FollowBaby InstanceFollowBaby(OobletStats stats, Transform hook)
	{
		stats.oobletType.SpawnOoblet(stats, hook.position, hook.rotation);
		FollowBaby fb = stats.OC().BecomeFollowBaby();
		fb.Init(true, Player.HasInstance ? Player.instance : null);
		PlayerOoblet po = GetPlayerOobletByStats(stats);
		if (po != null)
			po.followBaby = fb;
		return fb;
	}

	public HomeBuddy InstanceHomeBuddy(OobletStats stats, Transform hook)
	{
		stats.oobletType.SpawnOoblet(stats, hook.position, hook.rotation);
		return stats.OC().BecomeBehaviour<HomeBuddy>();
	}

	/// <summary>
	/// A scene has loaded: the ooblets following the player, guests too, arrive with them, and on the farm those at
	/// home are about.
	/// </summary>
	public void InstancePlayerOoblets(SceneTag scene)
	{
		if (!Player.HasInstance)
			return;
		foreach (PlayerOoblet po in playerOoblets)
		{
			if (po.stats.oobletInWorld != null)
				continue;
			if (po.stats.status == OobletStats.Status.following)
				po.InstanceAsFollowBaby(Player.instance.transform);
			else if (po.stats.status == OobletStats.Status.atHome && scene == SceneTag.playerFarm)
				po.InstanceAsHomeBuddy(Player.instance.transform);
		}
		for (int i = 0; i < guestOoblets.Count; i++)
		{
			if (guestOoblets[i] != null)
				continue;
			Transform p = Player.instance.transform;
			guestOoblets[i] = guestOobStats[i].oobletType.SpawnOoblet(guestOobStats[i], p.position, p.rotation);
			guestOobStats[i].OC().BecomeFollowBaby().Init(true, Player.instance);
		}
	}

	/// <summary>
	/// Someone's ooblet joins the player for a while (a found ooblet on its way back to its owner).
	/// </summary>
	public void InstanceGuestOobletAtPlayer(OobletStats stats, string owner)
	{
		Transform p = Player.instance.transform;
		GameObject go = stats.oobletType.SpawnOoblet(stats, p.position, p.rotation);
		stats.OC().BecomeFollowBaby().Init(true, Player.instance);
		guestOoblets.Add(go);
		guestOobOwners.Add(owner);
		guestOobStats.Add(stats);
	}

	/// <summary>
	/// Takes the first guest of that owner out of the entourage and hands back its body; null when there is
	/// none.
	/// </summary>
	public GameObject RemoveFirstGuestOobletByOwner(string owner)
	{
		int i = guestOobOwners.IndexOf(owner);
		if (i == -1)
			return null;
		GameObject go = guestOoblets[i];
		guestOoblets.RemoveAt(i);
		guestOobOwners.RemoveAt(i);
		guestOobStats.RemoveAt(i);
		return go;
	}

	/// <summary>
	/// The ooblet leaves the entourage or the wildlands: it takes the status given (at home, unless said otherwise)
	/// and its body goes; at home on the farm it is about at once as a home buddy.
	/// </summary>
	public void OobletGoToHomeLocation(OobletStats stats, OobletStats.Status status = OobletStats.Status.atHome)
	{
		stats.status = status;
		stats.RemoveFromWildlands();
		OobletController oc = stats.OC();
		if (oc != null)
			oc.PoofDestroy();
		stats.oobletInWorld = null;
		PlayerOoblet po = GetPlayerOobletByStats(stats);
		if (po != null)
			po.followBaby = null;
		InstancePlayerOoblets(ServiceSingleton<GameManager>.I().WhatSceneAreWeIn());
	}

	// --- the entourage ---

	/// <summary>
	/// The player's ooblets following now; includeGuests counts the guests too.
	/// </summary>
	public int NumberOfFollowBabies(bool includeGuests)
	{
		int n = 0;
		for (int i = 0; i < playerOoblets.Count; i++)
		{
			if (playerOoblets[i] != null && playerOoblets[i].stats != null && playerOoblets[i].stats.status == OobletStats.Status.following)
				n++;
		}
		if (includeGuests)
			n += guestOoblets.Count;
		return n;
	}

	public bool PlayerHasFollowBabies(bool includeGuests)
	{
		return NumberOfFollowBabies(includeGuests) > 0;
	}

	public bool Followbabies_SpaceInEntourage()
	{
		return NumberOfFollowBabies(false) < maxFollowBabies;
	}

	// --- petting ---

	/// <summary>
	/// Puts the petting spot in front of the player, facing them; the ooblet is then sent to PettingHelper_Oob().
	/// </summary>
	public void GetPettingHooks(OobletController oc)
	{
		if (pettingHelper_oob == null)
		{
			pettingHelper_oob = new GameObject("pettingHelper_oob").transform;
			pettingHelper_oob.SetParent(transform, false);
		}
		Transform p = Player.instance.transform;
		pettingHelper_oob.position = p.position + p.forward * 1.2f;
		pettingHelper_oob.rotation = Quaternion.LookRotation(-p.forward);
	}

	public Transform PettingHelper_Oob()
	{
		return pettingHelper_oob;
	}

	/// <summary>
	/// Petting from the journal: once a day, and the ooblet jumps for joy if it is here.
	/// </summary>
	public void PetFromGrumboire(PlayerOoblet po)
	{
		if (po == null || po.petToday)
			return;
		po.petToday = true;
		po.BePet(false);
		OobletController oc = po.stats.OC();
		if (oc != null)
			oc.PlayStarjump();
	}
}
