using System;
using UnityEngine;

namespace OobSave
{
	/// <summary>
	/// The saved record of one placed piece (TileStuff.TileObject_Furniture): its item (by its UUID), scene, place and
	/// turn, what it holds (each cell's item by its UUID, and its amount) and its lamp; a coop's ooblets (by their
	/// index among the player's ooblets), its seeds (kept whole but for the item, which goes by its UUID) and bonus.
	/// </summary>
	[Serializable]
	public class TileStuffTileObject_Furniture_Save : SaveData<TileStuff.TileObject_Furniture>
	{
		public string item = "";
		public int scene;
		public Vector3 position;
		public int rot;
		public string[] items = new string[0];
		public int[] amounts = new int[0];
		public bool lampTurnedOn;
		public int[] ooblets = new int[0];
		public ItemLibrary.ItemAndAmount[] seeds = new ItemLibrary.ItemAndAmount[0];
		public string[] seedItems = new string[0];
		public int oobcoopBonus;

		public void Save(NewSaveManager sm, TileStuff.TileObject_Furniture src)
		{
			sm.AddSaved(src, sm.SD().listOfTileStuffTileObject_Furniture, this);
			item = NewSaveManager.SavedItem(src.item);
			scene = (int)src.scene;
			position = src.position;
			rot = src.rot;
			items = src.contents.itms.ConvertAll(c => NewSaveManager.SavedItem(c.template)).ToArray();
			amounts = src.contents.itms.ConvertAll(c => c.amt).ToArray();
			lampTurnedOn = src.lampTurnedOn;
			ooblets = sm.GetSavedObjects_FromArray(Array.ConvertAll(src.oobcoop_assignedOoblets ?? new OobletStats[0], ManagerSingleton<OobletManager>.I().GetPlayerOobletByStats));
			seeds = src.oobcoop_assignedSeeds ?? seeds;
			seedItems = Array.ConvertAll(seeds, s => NewSaveManager.SavedItem(s?.itm));
			oobcoopBonus = src.oobcoopBonus;
		}

		/// <summary>
		/// The piece stands on its tiles again as placing it does; its ooblets are the loaded player ooblets, and know
		/// their coop again (OobletStats.MyCoop), so they go on working there.
		/// </summary>
		public override TileStuff.TileObject_Furniture Load(NewSaveManager sm)
		{
			TileStuff.TileObject_Furniture dest = new TileStuff.TileObject_Furniture(NewSaveManager.LoadedItem<PlaceableItem>(item), (SceneTag)scene, position, rot);
			for (int i = 0; i < items.Length && i < dest.contents.itms.Count; i++)
			{
				dest.contents.itms[i] = new InventoryCell(NewSaveManager.LoadedItem<CollectableItem>(items[i]), amounts[i]);
			}
			dest.lampTurnedOn = lampTurnedOn;
			dest.oobcoop_assignedOoblets = Array.ConvertAll(sm.GetLoadedObjects_ToArray<PlayerOoblet, PlayerOoblet_Save>(ooblets, sm.SD().listOfPlayerOoblet), p => p?.stats);
			foreach (OobletStats o in dest.oobcoop_assignedOoblets)
			{
				if (o != null)
				{
					o.cached_coop = dest;
				}
			}
			for (int i = 0; i < seeds.Length; i++)
			{
				seeds[i].itm = NewSaveManager.LoadedItem<CollectableItem>(seedItems[i]);
			}
			dest.oobcoop_assignedSeeds = seeds;
			dest.oobcoopBonus = oobcoopBonus;
			TileStuff.TileManager.I().PlaceFurniture(dest, position, rot);
			return dest;
		}
	}
}
