using System;

namespace OobSave
{
	/// <summary>
	/// The saved record of one of the player's ooblets: its stats (kept whole), its slot and whether it was
	/// pet today.
	/// </summary>
	[Serializable]
	public class PlayerOoblet_Save : SaveData<PlayerOoblet>
	{
		public OobletStats stats;
		public bool petToday;
		public int slot;

		public void Save(NewSaveManager sm, PlayerOoblet src)
		{
			sm.AddSaved(src, sm.SD().listOfPlayerOoblet, this);
			stats = src.stats;
			petToday = src.petToday;
			slot = src.slot;
		}

		public override PlayerOoblet Load(NewSaveManager sm)
		{
			PlayerOoblet dest = new PlayerOoblet(stats);
			dest.petToday = petToday;
			dest.slot = slot;
			return dest;
		}
	}
}
