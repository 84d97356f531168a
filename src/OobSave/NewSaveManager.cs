using System;
using System.Collections.Generic;
using System.IO;
using SoldeNix;
using SoldeNix.PlatformServices;
using UnityEngine;

namespace OobSave
{
	/// <summary>
	/// Writes and reads the save files through the platform storage: each game has a folder under SaveData,
	/// with its autosaves in numbered slots (SaveData/gameName/3.sav), and the table of contents (OobletsTOC)
	/// says which slot is the newest. A save file is one AllSaveableData: a list of records per saved type,
	/// where objects refer to each other by their index in those lists.
	/// </summary>
	public class NewSaveManager : ManagerSingleton<NewSaveManager>
	{
		public const string saveFolder = "SaveData";

		/// <summary>
		/// A save file picked from the debug menu, loaded in place of a saved game by the next LoadGame(null).
		/// </summary>
		public static TextAsset debugLoadingBakedSaveFile;

		/// <summary>
		/// Index 0 of every list is an empty record, so that index 0 stands for "nothing"; the first saved
		/// object of a type is at index 1.
		/// </summary>
		[Serializable]
		public class AllSaveableData
		{
			public List<MetaManager_Save> listOfMetaManager = new List<MetaManager_Save> { null };
			public List<GameManager_Save> listOfGameManager = new List<GameManager_Save> { null };
			public List<InventoryManager_Save> listOfInventoryManager = new List<InventoryManager_Save> { null };
			public List<PlayerOoblet_Save> listOfPlayerOoblet = new List<PlayerOoblet_Save> { null };
			public List<TileStuffTileData_Save> listOfTileStuffTileData = new List<TileStuffTileData_Save> { null };
			public List<TileStuffTileObject_Furniture_Save> listOfTileStuffTileObject_Furniture = new List<TileStuffTileObject_Furniture_Save> { null };
			public List<HarvestedItemPlayerEffect_Save> listOfHarvestedItemPlayerEffect = new List<HarvestedItemPlayerEffect_Save> { null };
			public List<QuestManager_Save> listOfQuestManager = new List<QuestManager_Save> { null };
			public List<WorldManager_Save> listOfWorldManager = new List<WorldManager_Save> { null };
			public List<StatsStatistics_Save> listOfStatsStatistics = new List<StatsStatistics_Save> { null };
			public List<BadgesBadgeManager_Save> listOfBadgesBadgeManager = new List<BadgesBadgeManager_Save> { null };
			public List<PlayerShopManager_Save> listOfPlayerShopManager = new List<PlayerShopManager_Save> { null };
			public List<WorldItemManager_Save> listOfWorldItemManager = new List<WorldItemManager_Save> { null };
			public List<ShopManager_Save> listOfShopManager = new List<ShopManager_Save> { null };
			public List<OobletManager_Save> listOfOobletManager = new List<OobletManager_Save> { null };
			public List<MinigamesArcadeMinigamesManager_Save> listOfMinigamesArcadeMinigamesManager = new List<MinigamesArcadeMinigamesManager_Save> { null };
		}

		AllSaveableData data;
		readonly List<SaveableClass> savedObjects = new List<SaveableClass>();
		readonly Dictionary<object, object> loadedObjects = new Dictionary<object, object>();

		public AllSaveableData SD()
		{
			return data;
		}

		public static string GameFolder(string gameName)
		{
			return saveFolder + "/" + gameName;
		}

		public static string SaveFilePath(string gameName, int slot)
		{
			return GameFolder(gameName) + "/" + slot + ".sav";
		}

		/// <summary>
		/// Only numbered .sav files are saves; anything else in a game's folder is skipped.
		/// </summary>
		public static bool DontLoadSave(string path)
		{
			string file = Path.GetFileName(path);
			return !file.EndsWith(".sav") || !int.TryParse(file.Substring(0, file.Length - 4), out int _);
		}

		/// <summary>
		/// An autosave is safe only while the game is being played, not loading or quitting, with the player
		/// in the world, the game in its normal state and no stack in the player's hand (UI_DepositTest.heldCell),
		/// which may be in no container while it is moved.
		/// </summary>
		public static bool SafeToSave_ViaAutoSave()
		{
			MetaManager meta = MetaManager.I();
			return meta.state == MetaManager.MetaManagerState.game && !meta.dontAllowSave && !meta.gameLoading && !meta.quitting
				&& Player.instance != null && ServiceSingleton<GameManager>.I().InNormalState() && UI_DepositTest.heldCell == null;
		}

		/// <summary>
		/// Writes the game into the slot of its save count (MetaManager.saveIndex_capped), then counts on
		/// and records the save in the table of contents.
		/// </summary>
		public void SaveGame()
		{
			MetaManager meta = MetaManager.I();
			if (string.IsNullOrEmpty(meta.gameName))
			{
				meta.CreateNewSaveFile();
			}
			MetaManager.MarkEarlyAcessOrExperimental(meta, DeveloperSettings.Get());
			meta.versionSavedOn = DeveloperSettings.VersionString(true);
			meta.versionSavedOn_asArr = DeveloperSettings.VersionArr();

			data = new AllSaveableData();
			GetSaved(meta);
			new GameManager_Save().Save(this, ServiceSingleton<GameManager>.I());
			new InventoryManager_Save().Save(this, ManagerSingleton<InventoryManager>.I());
			new QuestManager_Save().Save(this, ManagerSingleton<QuestManager>.I());
			new WorldManager_Save().Save(this, ManagerSingleton<WorldManager>.I());
			new StatsStatistics_Save().Save(this, ManagerSingleton<Stats.Statistics>.I());
			new BadgesBadgeManager_Save().Save(this, ManagerSingleton<Badges.BadgeManager>.I());
			new PlayerShopManager_Save().Save(this, ManagerSingleton<PlayerShopManager>.I());
			new WorldItemManager_Save().Save(this, ManagerSingleton<WorldItemManager>.I());
			new ShopManager_Save().Save(this, ManagerSingleton<ShopManager>.I());
			new MinigamesArcadeMinigamesManager_Save().Save(this, ManagerSingleton<Minigames.ArcadeMinigamesManager>.I());
			GetSavedObjects_FromList(ManagerSingleton<OobletManager>.I().playerOoblets);
			// After the player's ooblets, so that those left in the wildlands keep their place among them.
			new OobletManager_Save().Save(this, ManagerSingleton<OobletManager>.I());
			GetSavedObjects_FromList(TileStuff.TileManager.I().tiles);
			GetSavedObjects_FromList(TileStuff.TileManager.I().furniture);
			// The marks only hold for this save; the next one writes every object again.
			foreach (SaveableClass saved in savedObjects)
			{
				saved.isSaved = false;
			}
			savedObjects.Clear();

			AllSaveableData written = data;
			int slot = meta.saveIndex_capped;
			string path = SaveFilePath(meta.gameName, slot);
			ServiceLocator.GetService<ServiceManager>().SaveFileAsync(path, JsonUtility.ToJson(written), result =>
			{
				if (result != StorageResult.Success)
				{
					Debug.LogError("could not write " + path);
					return;
				}
				meta.saveIndex++;
				OobletsTOC.LoadIfNull(() =>
				{
					RecordInToc(written, slot);
					WriteFile_TOC();
				});
			});
		}

		static void RecordInToc(AllSaveableData saved, int slot)
		{
			MetaManager_Save meta = saved.listOfMetaManager[1];
			List<OobletsTOC.SaveGame> saveGames = OobletsTOC.Get().saveGames;
			OobletsTOC.SaveGame entry = saveGames.Find(s => s.gameName == meta.gameName);
			if (entry == null)
			{
				entry = new OobletsTOC.SaveGame();
				entry.gameName = meta.gameName;
				saveGames.Add(entry);
			}
			entry.latestSave = slot;
			entry.gameDay = saved.listOfGameManager[1].day;
			entry.gummies = saved.listOfInventoryManager[1].money;
			entry.playerName = saved.listOfInventoryManager[1].playerName;
			entry.saveFileDate = meta.saveFileDate;
			entry.version = meta.versionSavedOn;
			entry.everExperimental = meta.everExperimental_ifKnown;
		}

		/// <summary>
		/// Loads the newest autosave of a game (or, for null, the baked save picked in the debug menu) into
		/// the game's objects, then calls onSuccess; onError when there is no readable save.
		/// </summary>
		public void LoadGame(OobletsTOC.SaveGame sg, Action onSuccess, Action onError)
		{
			if (sg == null)
			{
				TextAsset baked = debugLoadingBakedSaveFile;
				debugLoadingBakedSaveFile = null;
				if (baked == null)
				{
					onError?.Invoke();
					return;
				}
				Load(baked.text, onSuccess, onError);
				return;
			}
			ServiceLocator.GetService<ServiceManager>().LoadFileAsync(SaveFilePath(sg.GameNameCorrected(), sg.latestSave), (result, content) =>
			{
				if (result != StorageResult.Success)
				{
					onError?.Invoke();
					return;
				}
				Load(content, onSuccess, onError);
			});
		}

		void Load(string json, Action onSuccess, Action onError)
		{
			AllSaveableData read = null;
			try
			{
				read = JsonUtility.FromJson<AllSaveableData>(json);
			}
			catch (ArgumentException e)
			{
				Debug.LogError(e.Message);
			}
			if (read == null || read.listOfMetaManager.Count < 2)
			{
				onError?.Invoke();
				return;
			}
			data = read;
			loadedObjects.Clear();
			MetaManager meta = MetaManager.I();
			meta.gameLoading = true;
			GetLoadedObject<MetaManager, MetaManager_Save>(1, data.listOfMetaManager);
			GetLoadedObject<GameManager, GameManager_Save>(1, data.listOfGameManager);
			GetLoadedObject<InventoryManager, InventoryManager_Save>(1, data.listOfInventoryManager);
			GetLoadedObject<QuestManager, QuestManager_Save>(1, data.listOfQuestManager);
			GetLoadedObject<WorldManager, WorldManager_Save>(1, data.listOfWorldManager);
			GetLoadedObject<Stats.Statistics, StatsStatistics_Save>(1, data.listOfStatsStatistics);
			GetLoadedObject<Badges.BadgeManager, BadgesBadgeManager_Save>(1, data.listOfBadgesBadgeManager);
			GetLoadedObject<PlayerShopManager, PlayerShopManager_Save>(1, data.listOfPlayerShopManager);
			GetLoadedObject<WorldItemManager, WorldItemManager_Save>(1, data.listOfWorldItemManager);
			GetLoadedObject<ShopManager, ShopManager_Save>(1, data.listOfShopManager);
			GetLoadedObject<Minigames.ArcadeMinigamesManager, MinigamesArcadeMinigamesManager_Save>(1, data.listOfMinigamesArcadeMinigamesManager);
			ManagerSingleton<OobletManager>.I().playerOoblets = GetLoadedObjects_ToList<PlayerOoblet, PlayerOoblet_Save>(AllIndexes(data.listOfPlayerOoblet), data.listOfPlayerOoblet);
			GetLoadedObject<OobletManager, OobletManager_Save>(1, data.listOfOobletManager);
			TileStuff.TileManager.I().farmTiles.Clear();
			TileStuff.TileManager.I().tiles = GetLoadedObjects_ToList<TileStuff.TileData, TileStuffTileData_Save>(AllIndexes(data.listOfTileStuffTileData), data.listOfTileStuffTileData);
			// Each piece stands itself back on the loaded tiles (TileManager.PlaceFurniture), which lists it again.
			TileStuff.TileManager.I().furniture.Clear();
			GetLoadedObjects_ToArray<TileStuff.TileObject_Furniture, TileStuffTileObject_Furniture_Save>(AllIndexes(data.listOfTileStuffTileObject_Furniture), data.listOfTileStuffTileObject_Furniture);
			// Today's herds are not in the save: the loaded day gets its own, as each new day does; its challenges too, if the save has none.
			if (!ManagerSingleton<QuestManager>.I().HasDailyChallenges())
				ManagerSingleton<QuestManager>.I().BeginDailyChallenges();
			RegionLog.ResetHerds_STATIC(ServiceSingleton<GameManager>.I().todayTag == GameManager.DayTag.gleamy);
			// The next autosave goes to the slot after the loaded one, so the loaded save is kept.
			meta.saveIndex++;
			meta.gameLoading = false;
			loadedObjects.Clear();
			onSuccess?.Invoke();
		}

		/// <summary>
		/// Writes the table of contents to storage, then calls onComplete (whether or not it was written).
		/// </summary>
		public static void WriteFile_TOC(Action onComplete = null)
		{
			ServiceLocator.GetService<ServiceManager>().SaveFileAsync(OobletsTOC.path, JsonUtility.ToJson(OobletsTOC.Get()), result =>
			{
				if (result != StorageResult.Success)
				{
					Debug.LogError("could not write the table of contents");
				}
				onComplete?.Invoke();
			});
		}

		#region used by the *_Save records

		/// <summary>
		/// Puts a record in its list and marks the object saved at that index.
		/// </summary>
		public void AddSaved<S>(SaveableClass src, List<S> list, S record)
		{
			src.savedIndex = list.Count;
			src.isSaved = true;
			list.Add(record);
			savedObjects.Add(src);
		}

		/// <summary>
		/// The index of an object's record, writing it first if this save has not yet; 0 for nothing or for
		/// an instance that is not worth keeping.
		/// </summary>
		public int GetSaved(SaveableClass saveable)
		{
			if (saveable == null || !saveable.isImportantInstance)
			{
				return 0;
			}
			if (!saveable.isSaved)
			{
				saveable.Save(this);
			}
			return saveable.savedIndex;
		}

		public int[] GetSavedObjects_FromList<T>(List<T> list) where T : SaveableClass
		{
			return list == null ? new int[0] : GetSavedObjects_FromArray(list.ToArray());
		}

		public int[] GetSavedObjects_FromArray<T>(T[] array) where T : SaveableClass
		{
			if (array == null)
			{
				return new int[0];
			}
			int[] indexes = new int[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				indexes[i] = GetSaved(array[i]);
			}
			return indexes;
		}

		/// <summary>
		/// The object of the record at index (null for 0); a record is loaded once per load, so objects that
		/// referred to one object refer to one object again.
		/// </summary>
		public T GetLoadedObject<T, S>(int index, List<S> list) where T : class where S : SaveData<T>
		{
			if (list == null || index <= 0 || index >= list.Count || list[index] == null)
			{
				return null;
			}
			S record = list[index];
			if (!loadedObjects.TryGetValue(record, out object loaded))
			{
				loaded = record.Load(this);
				loadedObjects[record] = loaded;
			}
			return (T)loaded;
		}

		public List<T> GetLoadedObjects_ToList<T, S>(int[] indexes, List<S> list) where T : class where S : SaveData<T>
		{
			return new List<T>(GetLoadedObjects_ToArray<T, S>(indexes, list));
		}

		public T[] GetLoadedObjects_ToArray<T, S>(int[] indexes, List<S> list) where T : class where S : SaveData<T>
		{
			if (indexes == null)
			{
				return new T[0];
			}
			T[] loaded = new T[indexes.Length];
			for (int i = 0; i < indexes.Length; i++)
			{
				loaded[i] = GetLoadedObject<T, S>(indexes[i], list);
			}
			return loaded;
		}

		/// <summary>
		/// An item asset as a record keeps it: by its UUID, empty for none.
		/// </summary>
		public static string SavedItem(CollectableItem item)
		{
			return item == null ? "" : item.referenceUUID;
		}

		/// <summary>
		/// The item asset of a saved UUID; null for an empty one.
		/// </summary>
		public static T LoadedItem<T>(string uuid) where T : CollectableItem
		{
			return string.IsNullOrEmpty(uuid) ? null : FullItemLibrary.Get().GetItemByUUID(uuid) as T;
		}

		/// <summary>
		/// Every record of a list, for the objects that are saved on their own rather than referred to.
		/// </summary>
		static int[] AllIndexes<S>(List<S> list)
		{
			int[] indexes = new int[list.Count - 1];
			for (int i = 0; i < indexes.Length; i++)
			{
				indexes[i] = i + 1;
			}
			return indexes;
		}

		#endregion
	}
}
