using System;
using System.Collections.Generic;
using UnityEngine;

namespace TileStuff
{
	/// <summary>
	/// The tile grid of every scene: one TileData per unit square that farming or furnishing has touched, with the
	/// farm plots and placed pieces on them. It builds the tiles and pieces of the scene the player is in, ticks the
	/// tiles with the game clock (weeds), and each new day grows the crops, with the sprinklers, warmers and coops
	/// around them. A tile is split into four sub-tiles per placing layer, so small pieces take half a tile.
	/// </summary>
	public class TileManager : ManagerSingleton<TileManager>
	{
		public List<TileData> tiles = new List<TileData>();
		public List<TileObject_Farm> farmTiles = new List<TileObject_Farm>();
		public List<TileObject_Furniture> furniture = new List<TileObject_Furniture>();

		readonly Dictionary<(SceneTag, int, int), TileData> tileIndex = new Dictionary<(SceneTag, int, int), TileData>();

		/// <summary>
		/// Holds the tile objects of the scene shown; a scene load destroys it, and the scene is built again.
		/// </summary>
		GameObject sceneRoot;
		SceneTag renderedScene = SceneTag.notApplicable;
		int lastTick = -1;
		int lastDay = -1;

		void Update()
		{
			GameManager gm = ServiceSingleton<GameManager>.instance;
			if (gm == null || gm.loadingScene)
			{
				return;
			}
			if (sceneRoot == null || renderedScene != gm.WhatSceneAreWeIn())
			{
				RenderScene(gm.WhatSceneAreWeIn());
			}
			if (!gm.gameRunning)
			{
				return;
			}
			if (lastDay != gm.day)
			{
				if (lastDay != -1)
				{
					NewDay(gm.todayTag);
				}
				lastDay = gm.day;
			}
			if (lastTick != gm.timeOfDayInTicks)
			{
				lastTick = gm.timeOfDayInTicks;
				TickTiles();
			}
		}

		// ----- tiles -----

		/// <summary>
		/// The tile under a position (rounded to the unit grid); with create, a tile no one has touched yet is made.
		/// </summary>
		public TileData GetTile(SceneTag scene, Vector3 position, bool create)
		{
			if (tileIndex.Count != tiles.Count)
			{
				tileIndex.Clear();
				foreach (TileData t in tiles)
				{
					tileIndex[(t.scene, t.X(), t.Z())] = t;
				}
			}
			int x = Mathf.RoundToInt(position.x);
			int z = Mathf.RoundToInt(position.z);
			TileData found;
			if (tileIndex.TryGetValue((scene, x, z), out found) || !create)
			{
				return found;
			}
			TileData tile = new TileData();
			tile.scene = scene;
			tile.position = new Vector3(x, position.y, z);
			tiles.Add(tile);
			tileIndex[(scene, x, z)] = tile;
			if (scene == renderedScene && sceneRoot != null)
			{
				RenderTile(tile);
			}
			return tile;
		}

		public TileObject_Farm FindOrCreateFarmTile(TileData tile)
		{
			foreach (TileObject_Farm f in farmTiles)
			{
				if (f.tile == tile)
				{
					return f;
				}
			}
			TileObject_Farm farm = new TileObject_Farm(tile);
			farmTiles.Add(farm);
			return farm;
		}

		public TileObject_Furniture FindFurnitureData(TileData tile)
		{
			if (tile.furnitureOnMe == null)
			{
				return null;
			}
			foreach (TileObject_Furniture f in tile.furnitureOnMe)
			{
				if (!TileObject_Furniture.CheckNull(f))
				{
					return f;
				}
			}
			return null;
		}

		/// <summary>
		/// Weeds creep onto a neighbouring tile (one of the four, picked at random) if it is bare ground.
		/// </summary>
		public void SpreadWeediness(SceneTag scene, Vector3 position)
		{
			Vector3[] sides = { Vector3.forward, Vector3.back, Vector3.left, Vector3.right };
			TileData next = GetTile(scene, position + sides[UnityEngine.Random.Range(0, sides.Length)], false);
			if (next == null || next.status != TileStatus.empty || next.IsWeedy())
			{
				return;
			}
			next.BecomeWeedy();
			next.RefreshInteractor();
		}

		void TickTiles()
		{
			for (int i = 0; i < tiles.Count; i++)
			{
				TileData t = tiles[i];
				bool weedy = t.IsWeedy();
				bool superWeedy = t.IsSuperWeedy();
				t.Tick();
				if (weedy != t.IsWeedy() || superWeedy != t.IsSuperWeedy())
				{
					t.RefreshInteractor();
				}
			}
		}

		/// <summary>
		/// Each coop hands out its bonus anew, then every crop lives through the night.
		/// </summary>
		void NewDay(GameManager.DayTag weather)
		{
			foreach (TileObject_Farm farm in farmTiles)
			{
				farm.growthBonus = 0;
			}
			foreach (TileObject_Furniture f in furniture)
			{
				if (f.item.IsTaggedAs(ItemTag.oobcoop))
				{
					f.RefreshOobcoopBonus(true);
				}
			}
			foreach (TileObject_Farm farm in farmTiles)
			{
				bool warmed = Reaches(farm.tile, item => item.IsAutoWarmer()) != null;
				bool sprinkled = Reaches(farm.tile, item => item.IsSprinkler()) != null;
				farm.NewDay(weather, warmed, sprinkled);
				farm.tile.RefreshInteractor();
			}
		}

		/// <summary>
		/// A coop's bonus goes to the crops in its area; a crop in reach of two coops keeps the bigger one.
		/// </summary>
		public void GiveCoopBonus(TileObject_Furniture coop)
		{
			foreach (TileObject_Farm farm in farmTiles)
			{
				if (InArea(coop, farm.tile) && coop.oobcoopBonus > farm.growthBonus)
				{
					farm.growthBonus = coop.oobcoopBonus;
				}
			}
		}

		/// <summary>
		/// A placed piece of the kind whose area (its item's areaOfEffect, turned with the piece) takes in the
		/// tile; null when none does.
		/// </summary>
		TileObject_Furniture Reaches(TileData tile, Predicate<PlaceableItem> kind)
		{
			foreach (TileObject_Furniture f in furniture)
			{
				if (kind(f.item) && InArea(f, tile))
				{
					return f;
				}
			}
			return null;
		}

		public static bool InArea(TileObject_Furniture f, TileData tile)
		{
			if (f.scene != tile.scene || f.item.areaOfEffect == null)
			{
				return false;
			}
			Quaternion turn = Quaternion.Euler(0f, f.rot * 90, 0f);
			foreach (Vector3 offset in f.item.areaOfEffect)
			{
				Vector3 p = f.position + turn * offset;
				if (Mathf.RoundToInt(p.x) == tile.X() && Mathf.RoundToInt(p.z) == tile.Z())
				{
					return true;
				}
			}
			return false;
		}

		// ----- placing -----

		/// <summary>
		/// The size of a piece's footprint in world units, in half-tile steps (a sub-tile at the least), turned
		/// with the piece.
		/// </summary>
		public Vector3 FootprintSize(PlaceableItem item, int rot)
		{
			Vector2 t = item.GetFP().tiles;
			float x = Mathf.Max(1, Mathf.RoundToInt(t.x * 2f)) * 0.5f;
			float z = Mathf.Max(1, Mathf.RoundToInt(t.y * 2f)) * 0.5f;
			return rot % 2 == 0 ? new Vector3(x, 0f, z) : new Vector3(z, 0f, x);
		}

		/// <summary>
		/// The centres of the sub-tiles a footprint of that size covers around its centre.
		/// </summary>
		static List<Vector3> SubTiles(Vector3 centre, Vector3 size)
		{
			List<Vector3> subTiles = new List<Vector3>();
			int nx = Mathf.RoundToInt(size.x * 2f);
			int nz = Mathf.RoundToInt(size.z * 2f);
			for (int i = 0; i < nx; i++)
			{
				for (int j = 0; j < nz; j++)
				{
					subTiles.Add(new Vector3(centre.x - size.x * 0.5f + 0.25f + 0.5f * i, centre.y, centre.z - size.z * 0.5f + 0.25f + 0.5f * j));
				}
			}
			return subTiles;
		}

		/// <summary>
		/// A piece set down on a tile covers that tile and, if bigger, the tiles beyond it in +x and +z.
		/// </summary>
		Vector3 AnchoredCentre(TileData tile, PlaceableItem item, int rot)
		{
			Vector3 size = FootprintSize(item, rot);
			return new Vector3(tile.position.x - 0.5f + size.x * 0.5f, tile.position.y, tile.position.z - 0.5f + size.z * 0.5f);
		}

		public bool CanIPlaceItemHere(TileData tile, PlaceableItem item, int rot)
		{
			return CanIPlaceItemAt(tile.scene, AnchoredCentre(tile, item, rot), item, rot);
		}

		public TileObject_Furniture TryToSpawnItemOnTile(TileData tile, PlaceableItem item, int rot)
		{
			return TryToSpawnItemAt(tile.scene, AnchoredCentre(tile, item, rot), item, rot);
		}

		/// <summary>
		/// Free when no sub-tile of the footprint is taken on the piece's layer and none of its tiles is farmed,
		/// weedy or being worked by an ooblet. Ground no one has touched is free.
		/// </summary>
		public bool CanIPlaceItemAt(SceneTag scene, Vector3 centre, PlaceableItem item, int rot)
		{
			foreach (Vector3 s in SubTiles(centre, FootprintSize(item, rot)))
			{
				TileData t = GetTile(scene, s, false);
				if (t == null)
				{
					continue;
				}
				if (t.status == TileStatus.farm || t.IsWeedy() || OobletJobHandler.TileHasJob(t) || t.SubTileIsOcc(s, item.layer))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A new piece of the item, standing at the centre; null where it doesn't fit.
		/// </summary>
		public TileObject_Furniture TryToSpawnItemAt(SceneTag scene, Vector3 centre, PlaceableItem item, int rot)
		{
			TileObject_Furniture f = new TileObject_Furniture(item, scene, centre, rot);
			if (!PlaceFurniture(f, centre, rot))
			{
				return null;
			}
			item.OnPlace();
			return f;
		}

		/// <summary>
		/// Stands a piece (new, or picked up to be moved) at the centre, if it fits there.
		/// </summary>
		public bool PlaceFurniture(TileObject_Furniture f, Vector3 centre, int rot)
		{
			if (!CanIPlaceItemAt(f.scene, centre, f.item, rot))
			{
				return false;
			}
			f.position = centre;
			f.rot = rot;
			foreach (Vector3 s in SubTiles(centre, FootprintSize(f.item, rot)))
			{
				TileData t = GetTile(f.scene, s, true);
				t.OccSubTile(s, f, f.item.layer);
				t.status = TileStatus.furniture;
				t.RefreshInteractor();
			}
			f.isAssignedTo = true;
			furniture.Add(f);
			if (f.scene == renderedScene && sceneRoot != null)
			{
				f.Render();
			}
			return true;
		}

		/// <summary>
		/// Takes a piece off its tiles (to be moved or put away); it keeps what it holds.
		/// </summary>
		public void RemoveFurniture(TileObject_Furniture f)
		{
			foreach (Vector3 s in SubTiles(f.position, FootprintSize(f.item, f.rot)))
			{
				TileData t = GetTile(f.scene, s, false);
				if (t != null)
				{
					t.DeOccSubTile(s, f.item.layer);
					t.RefreshInteractor();
				}
			}
			f.isAssignedTo = false;
			furniture.Remove(f);
			f.Unrender();
		}

		public bool TilesContainThis(CollectableItem item)
		{
			foreach (TileObject_Furniture f in furniture)
			{
				if (f.item == item)
				{
					return true;
				}
			}
			return false;
		}

		// ----- the scene -----

		/// <summary>
		/// Builds the tiles (on farmable ground) and the pieces of the scene, and takes down those of the scene
		/// shown before.
		/// </summary>
		void RenderScene(SceneTag scene)
		{
			if (sceneRoot != null)
			{
				Destroy(sceneRoot);
			}
			foreach (TileObject_Furniture f in furniture)
			{
				if (f.scene == renderedScene)
				{
					f.Unrender();
				}
			}
			renderedScene = scene;
			sceneRoot = new GameObject("Tiles_" + scene);
			foreach (TileData t in tiles)
			{
				if (t.scene == scene)
				{
					RenderTile(t);
				}
			}
			foreach (TileObject_Furniture f in furniture)
			{
				if (f.scene == scene)
				{
					f.Render();
				}
			}
		}

		/// <summary>
		/// The tile as something to look at and use; only farmable ground has them.
		/// </summary>
		void RenderTile(TileData t)
		{
			if (!SceneInfo.IsFarmableScene(t.scene))
			{
				return;
			}
			GameObject go = new GameObject("Tile_" + t.X() + "_" + t.Z());
			go.transform.SetParent(sceneRoot.transform, false);
			go.transform.position = t.position;
			TileInteractor ti = go.AddComponent<TileInteractor>();
			ti.tile = t;
			t.tileInWorld = ti;
			Interactable interactable = go.AddComponent<Interactable>();
			interactable.interactor = ti;
			interactable.Init();
			ti.Render();
		}
	}
}
