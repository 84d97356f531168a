using System;
using UnityEngine;

namespace OobSave
{
	/// <summary>
	/// The saved record of one map tile (TileStuff.TileData): where it is, what is on it and its weeds.
	/// </summary>
	[Serializable]
	public class TileStuffTileData_Save : SaveData<TileStuff.TileData>
	{
		public int status;
		public Vector3 position;
		public int scene;
		public int weediness;
		public int furniture_wallTile;

		public void Save(NewSaveManager sm, TileStuff.TileData src)
		{
			sm.AddSaved(src, sm.SD().listOfTileStuffTileData, this);
			status = (int)src.status;
			position = src.position;
			scene = (int)src.scene;
			weediness = src.weediness;
			furniture_wallTile = src.furniture_wallTile;
		}

		public override TileStuff.TileData Load(NewSaveManager sm)
		{
			TileStuff.TileData dest = new TileStuff.TileData();
			dest.status = (TileStatus)status;
			dest.position = position;
			dest.scene = (SceneTag)scene;
			dest.weediness = weediness;
			dest.furniture_wallTile = furniture_wallTile;
			return dest;
		}
	}
}
