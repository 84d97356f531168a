using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of one of the player's ooblets: its stats, its slot and whether it was pet today.
	/// </summary>
	[Serializable]
	public class PlayerOoblet_Save : SaveData<PlayerOoblet>
	{
		public OobletStats stats;
		public string[] accessories = new string[0];
		public bool petToday;
		public int slot;

		public void Save(NewSaveManager sm, PlayerOoblet src)
		{
			sm.AddSaved(src, sm.SD().listOfPlayerOoblet, this);
			stats = src.stats;
			accessories = src.stats.accessories.ConvertAll(NewSaveManager.SavedItem).ToArray();
			petToday = src.petToday;
			slot = src.slot;
		}

		/// <summary>
		/// Assets are not kept in the stats' record: the moves are taken again from the species, slot by slot, and the
		/// accessories found by their UUIDs.
		/// </summary>
		public override PlayerOoblet Load(NewSaveManager sm)
		{
			OobletStats.MoveSlot[] own = OobletLibrary.Get().GetOobletType(stats.species).moveSet.moves;
			for (int i = 0; i < stats.moveSet.moves.Length && i < own.Length; i++)
			{
				stats.moveSet.moves[i].moveObj = own[i].moveObj;
			}
			stats.accessories = new List<OobletAccessory>(Array.ConvertAll(accessories, NewSaveManager.LoadedItem<OobletAccessory>));
			PlayerOoblet dest = new PlayerOoblet(stats);
			dest.petToday = petToday;
			dest.slot = slot;
			return dest;
		}
	}
}
