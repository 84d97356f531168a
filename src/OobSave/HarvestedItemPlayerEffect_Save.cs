/*
 * Copies an effect's value, duration and isNotNull flag to the record and back. Save registers the
 * record with AddSaved, keyed by src, in listOfHarvestedItemPlayerEffect, the list that
 * InventoryManager_Save reads its effect slots from. Load always builds a new PlayerEffect.
 */
using System;

namespace OobSave
{
	/// <summary>
	/// The saved record of a food effect on the player (HarvestedItem.PlayerEffect).
	/// </summary>
	[Serializable]
	public class HarvestedItemPlayerEffect_Save : SaveData<HarvestedItem.PlayerEffect>
	{
		public float value;
		public int duration;
		public bool isNotNull;

		public void Save(NewSaveManager sm, HarvestedItem.PlayerEffect src)
		{
			sm.AddSaved(src, sm.SD().listOfHarvestedItemPlayerEffect, this);
			value = src.value;
			duration = src.duration;
			isNotNull = src.isNotNull;
		}

		public override HarvestedItem.PlayerEffect Load(NewSaveManager sm)
		{
			HarvestedItem.PlayerEffect dest = new HarvestedItem.PlayerEffect();
			dest.value = value;
			dest.duration = duration;
			dest.isNotNull = isNotNull;
			return dest;
		}
	}
}
