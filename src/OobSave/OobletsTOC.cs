using System;
using System.Collections.Generic;
using SoldeNix;
using SoldeNix.PlatformServices;
using UnityEngine;

namespace OobSave
{
	/// <summary>
	/// The table of contents of the saves, kept in its own file in storage: whether the EULA was agreed and,
	/// for each game, the folder it is saved in, its newest autosave slot and what the load screen shows.
	/// </summary>
	[Serializable]
	public class OobletsTOC
	{
		public const string path = NewSaveManager.saveFolder + "/toc.json";

		public bool eulaAgreed;
		public List<SaveGame> saveGames = new List<SaveGame>();

		[Serializable]
		public class SaveGame
		{
			public string gameName;
			public int latestSave;
			public int gameDay;
			public int gummies;
			public string playerName;
			public long saveFileDate;
			public string version;
			public bool everExperimental;

			/// <summary>
			/// The name of the game's save folder: the last part of gameName, should it hold a path.
			/// </summary>
			public string GameNameCorrected()
			{
				string name = gameName.Replace("\\", "/").TrimEnd('/');
				return name.Substring(name.LastIndexOf('/') + 1).Trim();
			}
		}

		public static OobletsTOC Get()
		{
			return OobletsTOCHolder.I().toc;
		}

		/// <summary>
		/// Loads the table from storage unless it is loaded already (reload: load it again, e.g. for a newly
		/// signed-in user), then calls onComplete. No file gives an empty table.
		/// </summary>
		public static void LoadIfNull(Action onComplete, bool reload = false)
		{
			if (OobletsTOCHolder.Loaded() && !reload)
			{
				onComplete?.Invoke();
				return;
			}
			ServiceLocator.GetService<ServiceManager>().LoadFileAsync(path, (result, content) =>
			{
				OobletsTOC toc = null;
				bool unreadable = false;
				if (result == StorageResult.Success && !string.IsNullOrEmpty(content))
				{
					try
					{
						toc = JsonUtility.FromJson<OobletsTOC>(content);
					}
					catch (ArgumentException e)
					{
						Debug.LogError("the table of contents could not be read: " + e.Message);
						unreadable = true;
					}
				}
				if (toc == null)
				{
					OobletsTOCHolder.I().New();
				}
				else
				{
					OobletsTOCHolder.I().toc = toc;
					OobletsTOCHolder.I().loaded = true;
				}
				onComplete?.Invoke();
				if (unreadable)
				{
					// The saves themselves may be fine: the player is offered to rebuild the table from them.
					TocRepairHandler.AskRepair();
				}
			});
		}

		public static bool HasSaves()
		{
			return OobletsTOCHolder.Loaded() && Get().saveGames.Count > 0;
		}

		/// <summary>
		/// True when as many games exist as the platform has save slots.
		/// </summary>
		public static bool ReachedGameCap()
		{
			return HasSaves() && Get().saveGames.Count >= ServiceLocator.GetService<ServiceManager>().GetNumberOfSaveSlots();
		}

		public static void SaveWasDeleted(string gameName)
		{
			Get().saveGames.RemoveAll(s => s.gameName == gameName);
		}

		/// <summary>
		/// The save folder of each game, in the order of saveGames.
		/// </summary>
		public string[] GetAllDirectories()
		{
			string[] directories = new string[saveGames.Count];
			for (int i = 0; i < saveGames.Count; i++)
			{
				directories[i] = NewSaveManager.GameFolder(saveGames[i].GameNameCorrected());
			}
			return directories;
		}

		public string[] GetAllGameNames()
		{
			string[] names = new string[saveGames.Count];
			for (int i = 0; i < saveGames.Count; i++)
			{
				names[i] = saveGames[i].gameName;
			}
			return names;
		}
	}
}
