using System;
using System.Collections.Generic;

namespace Stats
{
	/// <summary>
	/// The almanac's record of one species: whether the player has seen one, and which rarities they have
	/// owned. Kept in Statistics.loggedOoblets.
	/// </summary>
	[Serializable]
	public class LoggedOoblet
	{
		public OobletSpecies species;
		public bool seen;
		public List<OobletSpeciesData.SpeciesVariation.Rarity> ownedRarities = new List<OobletSpeciesData.SpeciesVariation.Rarity>();

		public bool RarityHasOwned(OobletStats oob)
		{
			return ownedRarities.Contains(oob.rarity);
		}

		public static bool OobletWasSeen(OobletSpecies species)
		{
			LoggedOoblet lo = Statistics.I().GetLoggedOoblet(species);
			return lo != null && lo.seen;
		}

		public static bool OobletHasOwned(OobletSpecies species)
		{
			LoggedOoblet lo = Statistics.I().GetLoggedOoblet(species);
			return lo != null && lo.ownedRarities.Count > 0;
		}

		static LoggedOoblet GetOrAdd(OobletSpecies species)
		{
			LoggedOoblet lo = Statistics.I().GetLoggedOoblet(species);
			if (lo == null)
			{
				lo = new LoggedOoblet();
				lo.species = species;
				Statistics.I().loggedOoblets.Add(lo);
			}
			return lo;
		}

		public static void LogSeen(OobletStats oob)
		{
			GetOrAdd(oob.species).seen = true;
		}

		/// <summary>
		/// An owned ooblet has been seen too.
		/// </summary>
		public static void LogOwned(OobletStats oob)
		{
			LoggedOoblet lo = GetOrAdd(oob.species);
			lo.seen = true;
			if (!lo.ownedRarities.Contains(oob.rarity))
				lo.ownedRarities.Add(oob.rarity);
		}
	}
}
