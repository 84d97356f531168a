using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the OobletManager beyond the player's ooblets: those left in the wildlands (by their index
	/// among the player's ooblets), the species of the one hiding for the wildlands challenge (-1 for none) and the
	/// guests following the player with their owners (a found ooblet on its way back), who arrive with the loaded scene.
	/// </summary>
	[Serializable]
	public class OobletManager_Save : SaveData<OobletManager>
	{
		public int[] depositedOobletsInWildlands = new int[0];
		public int hidingWildlandsOoblet = -1;
		public OobletStats[] guestOobStats = new OobletStats[0];
		public string[] guestOobOwners = new string[0];

		public void Save(NewSaveManager sm, OobletManager src)
		{
			sm.SD().listOfOobletManager.Add(this);
			depositedOobletsInWildlands = sm.GetSavedObjects_FromList(src.depositedOobletsInWildlands.ConvertAll(src.GetPlayerOobletByStats));
			hidingWildlandsOoblet = src.hidingWildlandsOoblet == null ? -1 : (int)src.hidingWildlandsOoblet.species;
			guestOobStats = src.guestOobStats.ToArray();
			guestOobOwners = src.guestOobOwners.ToArray();
		}

		/// <summary>
		/// The hiding ooblet is made again as the challenge made it: a copy of its species.
		/// </summary>
		public override OobletManager Load(NewSaveManager sm)
		{
			OobletManager dest = ManagerSingleton<OobletManager>.I();
			dest.depositedOobletsInWildlands = new List<OobletStats>(Array.ConvertAll(sm.GetLoadedObjects_ToArray<PlayerOoblet, PlayerOoblet_Save>(depositedOobletsInWildlands, sm.SD().listOfPlayerOoblet), p => p?.stats));
			dest.hidingWildlandsOoblet = hidingWildlandsOoblet < 0 ? null : OobletLibrary.Get().GetOobletType((OobletSpecies)hidingWildlandsOoblet).Clone();
			dest.guestOobStats = new List<OobletStats>(guestOobStats);
			dest.guestOobOwners = new List<string>(guestOobOwners);
			dest.guestOoblets = new List<UnityEngine.GameObject>(new UnityEngine.GameObject[guestOobStats.Length]);
			return dest;
		}
	}
}
