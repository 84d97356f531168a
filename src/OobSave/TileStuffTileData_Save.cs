using System;
using UnityEngine;

namespace OobSave
{
	/// <summary>
	/// The saved record of one map tile (TileStuff.TileData): where it is, what is on it and its weeds; on a tilled
	/// tile, its plot too (kept whole but for the seed, which goes by its UUID).
	/// </summary>
	[Serializable]
	public class TileStuffTileData_Save : SaveData<TileStuff.TileData>
	{
		public int status;
		public Vector3 position;
		public int scene;
		public int weediness;
		public int furniture_wallTile;
		public TileObject_Farm plot;
		public string seed = "";

		public void Save(NewSaveManager sm, TileStuff.TileData src)
		{
			sm.AddSaved(src, sm.SD().listOfTileStuffTileData, this);
			status = (int)src.status;
			position = src.position;
			scene = (int)src.scene;
			weediness = src.weediness;
			furniture_wallTile = src.furniture_wallTile;
			if (src.status == TileStatus.farm)
			{
				plot = src.FarmData();
				seed = NewSaveManager.SavedItem(plot.seed);
			}
		}

		public override TileStuff.TileData Load(NewSaveManager sm)
		{
			TileStuff.TileData dest = new TileStuff.TileData();
			dest.status = (TileStatus)status;
			dest.position = position;
			dest.scene = (SceneTag)scene;
			dest.weediness = weediness;
			dest.furniture_wallTile = furniture_wallTile;
			if (dest.status == TileStatus.farm && plot != null)
			{
				plot.tile = dest;
				plot.seed = NewSaveManager.LoadedItem<SeedItem>(seed);
				TileStuff.TileManager.I().farmTiles.Add(plot);
			}
			return dest;
		}
	}
}
