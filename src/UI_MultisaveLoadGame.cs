/*
 * Lists save games from the table of contents, most recently played first, and lets the player
 * load or delete one. Refresh clears the list and pairs each directory with its game name and TOC
 * entry in a SortHelper. It sorts these by minutes since the save and renders one row per helper.
 * Loading may first ask for confirmation on experimental saves, then fades and loads. Deleting
 * runs a chain: a hold-to-confirm dialog, then the saving panel, then FinishFinishDelete, which
 * deletes the directory asynchronously, updates and writes the TOC, and refreshes. Cancel fades
 * out and restarts the app.
 */
using System;
using System.Collections.Generic;
using SoldeNix;
using PlatformServices = SoldeNix.PlatformServices;
using UnityEngine;
using UnityEngine.UI;

public class UI_MultisaveLoadGame : UI_Panel, IRecordInstance
{
	public static UI_MultisaveLoadGame instance;

	public UI_List saves;

	/// <summary>
	/// Held in sorted order; row indices from the list handlers refer to this order.
	/// </summary>
	private SortHelper[] saveDatas;

	public ListBehaviourHandler savesLbh;

	private SortHelper toLoad;

	/// <summary>
	/// Captured when the delete dialog opens and read at the end of the asynchronous delete chain.
	/// </summary>
	private string deleteThisDirectory;

	private string deleteThis_gameName;

	[NonSerialized]
	private int selectedSave = -1;

	public void RecordInstance()
	{
		instance = this;
	}

	public void Init()
	{
		Refresh();
	}

	private void Refresh()
	{
		// Undoes the BlockInteractions from FinishFinishDelete when the list is rebuilt after a
		// delete.
		UnblockInteractions();
		savesLbh.Reset();
		selectedSave = -1;
		// With no saves the list stays empty.
		if (!OobSave.OobletsTOC.HasSaves())
		{
			return;
		}
		UnityEngine.Debug.Log("did refresh B");
		string[] allDirectories = OobSave.OobletsTOC.Get().GetAllDirectories();
		for (int i = 0; i < allDirectories.Length; i++)
		{
			UnityEngine.Debug.Log(allDirectories[i]);
		}
		for (int j = 0; j < allDirectories.Length; j++)
		{
			// Backslashes are turned into forward slashes, so stored directories use a single
			// separator style.
			allDirectories[j] = allDirectories[j].Replace("\\", "/");
		}
		// The three sources are matched by position, so gameNames and saveGames must have at least
		// as many entries as there are directories.
		saveDatas = CollectSaveDatas(allDirectories, OobSave.OobletsTOC.Get().GetAllGameNames(), OobSave.OobletsTOC.Get().saveGames);
		savesLbh.renderDelegate += RenderLoadButton;
		savesLbh.selectDelegate += SelectLoadButton;
		if (ManagerSingleton<InputController>.I().UsingMouse())
		{
			// Right-click deletion is offered only with a mouse; gamepads delete through
			// MenuActionBtn in Update.
			savesLbh.rightClickDelegate += DeleteSave2;
		}
		savesLbh.FillList(saveDatas.Length);
	}

	private void SelectLoadButton(int index, Transform root)
	{
		selectedSave = index;
	}

	private void RenderLoadButton(int index, Transform root)
	{
		SortHelper sortHelper = saveDatas[index];
		long dateOfSave = sortHelper.GetDateOfSave();
		try
		{
			string versionOfSave = sortHelper.GetVersionOfSave();
			// The stored value is read as ticks and compared with UtcNow. A -1 from a missing
			// entry makes the DateTime constructor throw, which the catch below logs.
			DateTime t = new DateTime(dateOfSave);
			string timeSpan = UI_NewMainMenu.GetTimeSpan(DateTime.UtcNow - t);
			string text = $"Last Played: <color=white>{timeSpan}</color>";
			if (versionOfSave != "")
			{
				text += $"\n<size=80%>{versionOfSave}</size>";
			}
			SetText("date", root, text);
		}
		catch
		{
			UnityEngine.Debug.LogError("couldn't fill version/date field");
		}
		SetText("name", root, GetPlayerName(sortHelper));
		SetText("gummies", root, GetGummies(sortHelper).ToString());
		// gameDay is zero-based, so a stored 0 shows "Day 1".
		SetText("day", root, "Day " + (GetDay(sortHelper) + 1));
		root.Find("btn/color").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
		try
		{
			root.Find("btn/earlyAccessTag").gameObject.SetActive(false);
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogError(ex);
		}
		try
		{
			// The tag is shown only when the save was ever played as experimental.
			root.Find("btn/experimentalTag").gameObject.SetActive(sortHelper.tocEntry.everExperimental);
		}
		catch (Exception ex2)
		{
			UnityEngine.Debug.LogError(ex2);
		}
		ToolTipper tooltipper = root.GetComponentInChildren<ToolTipper>();
		tooltipper.SetBtn0OrMouseClick0("load");
		tooltipper.SetBtn1OrMouseClick1("delete");
	}

	private SortHelper[] CollectSaveDatas(string[] directories, string[] gameNames, List<OobSave.OobletsTOC.SaveGame> tocEntries)
	{
		SortHelper[] sortHelpers = new SortHelper[directories.Length];
		for (int i = 0; i < directories.Length; i++)
		{
			sortHelpers[i] = new SortHelper();
			sortHelpers[i].tocEntry = tocEntries[i];
			sortHelpers[i].directory = directories[i];
			sortHelpers[i].minutes = sortHelpers[i].GetTimeSpanInMinutes();
			sortHelpers[i].gameName = gameNames[i];
		}
		// Ascending minutes since the save puts the newest first: saves 5 and 120 minutes old land
		// at index 0 and 1.
		Array.Sort(sortHelpers, (SortHelper x, SortHelper y) => x.minutes.CompareTo(y.minutes));
		return sortHelpers;
	}

	private void Update()
	{
		// Input is ignored while a confirmation or saving panel is open.
		if (UI_ConfirmationDialog.instance == null && UI_Saving.instance == null && UI_Saving.instance == null)
		{
			InputController.GetInputObjects(out InputController inputController, out Rewired.Player player);
			if (inputController.CancelBtn(player))
			{
				BlockInteractions();
				FadeInFadeOut.I().FadeToBlack(0.5f, 0f , FadeInFadeOut.fademode.circle, new FadeInFadeOut.CompleteDelegate(DebugGUI.RestartApp));
			}
			// Without a mouse, the menu action button deletes the selected row.
			if (!inputController.UsingMouse() && inputController.MenuActionBtn(player))
			{
				DeleteSave();
			}
		}
	}

	public int GetDay(SortHelper sh)
	{
		return sh.GetTOCEntry().gameDay;
	}

	public int GetGummies(SortHelper sh)
	{
		return sh.GetTOCEntry().gummies;
	}

	public string GetPlayerName(SortHelper sh)
	{
		PlatformServices.Region selectedRegion = PlatformServices.Region.NA;

		string playerName = sh.GetTOCEntry().playerName;
		PlatformServices.IProfanityService service;
		// If the profanity service is found and reports any replacement, a localized placeholder
		// is shown; otherwise the stored name is returned unchanged.
		if (ServiceLocator.TryGetService<PlatformServices.IProfanityService>(out service) && service.CleanProfanity(selectedRegion, playerName, out string _) > 0)
		{
			return TextObject.Create("UI_Misc/unacceptable", "unacceptable").ToString();
		}
		return playerName;
	}

	public void LoadGame(GameObject btn)
	{
		int index = saves.GetIndex(btn);
		toLoad = saveDatas[index];
		// An experimental save with experimental mode off needs a confirmation, and the dialog's
		// action then calls the parameterless LoadGame.
		if (toLoad.tocEntry.everExperimental && !DeveloperSettings.Get().Experimental())
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>(null, 1).Init(UI_Settings.experimetnalAlert.ToString(), 0f, yesHoldOnly: false);
			UI_ConfirmationDialog.instance.action += LoadGame;
		}
		else
		{
			LoadGame();
		}
	}

	private void LoadGame()
	{
		BlockInteractions();
		FadeInFadeOut.CompleteDelegate loadSave = delegate
		{
			// Runs after the fade completes and reads toLoad at that moment.
			MetaManager.I().LoadGameViaPath(toLoad.tocEntry);
		};
		FadeInFadeOut.I().FadeToBlack(0.5f, 0f , FadeInFadeOut.fademode.circle, loadSave);
	}

	public void DeleteSave()
	{
		if (selectedSave != -1)
		{
			deleteThisDirectory = saveDatas[selectedSave].directory;
			deleteThis_gameName = saveDatas[selectedSave].gameName;
			string text = "Are you sure you want to delete this ([playername]) save file? Hold to confirm.".Replace("[playername]", GetPlayerName(saveDatas[selectedSave]));
			ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(text, 0f, yesHoldOnly: true);
			// Only holding the confirm button goes on to FinishDelete.
			UI_ConfirmationDialog.instance.holdAction += FinishDelete;
		}
	}

	public void DeleteSave2(int index, Transform root)
	{
		selectedSave = index;
		DeleteSave();
	}

	public void FinishDelete()
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_Saving>(null, 0).Go_Delete();
		// The actual deletion waits until the saving panel fires its action.
		UI_Saving.instance.action += FinishFinishDelete;
	}

	public void FinishFinishDelete()
	{
		BlockInteractions();
		// Passed on so the list is rebuilt only after the TOC file is written, or straight away if
		// the delete failed.
		Action refreshAction = Refresh;
		ServiceManager serviceWrapper = ServiceLocator.GetService<ServiceManager>();

		serviceWrapper.DeleteDirectoryAsync(deleteThisDirectory, delegate(bool result)
		{
			if (result)
			{
				OobSave.OobletsTOC.SaveWasDeleted(deleteThis_gameName);
				OobSave.NewSaveManager.WriteFile_TOC(refreshAction);
			}
			else
			{
				refreshAction();
				UnityEngine.Debug.LogError("something went wrong deleting save");
			}
		});
	}

	internal static void TryCloseImmediate()
	{
		if (instance != null)
		{
			instance.CloseImmediate();
		}
	}

	/// <summary>
	/// Holds one save row's data plus the sort key used by CollectSaveDatas.
	/// </summary>
	public class SortHelper
	{
		public string gameName;

		public string directory;

		/// <summary>
		/// Computed once when the saves are collected, so it is not updated while the list is open.
		/// </summary>
		public int minutes;

		[NonSerialized]
		public OobSave.OobletsTOC.SaveGame tocEntry;

		public OobSave.OobletsTOC.SaveGame GetTOCEntry()
		{
			return tocEntry;
		}

		public TimeSpan GetTimeSinceSave()
		{
			DateTime saveDate = new DateTime(GetDateOfSave());
			return DateTime.UtcNow - saveDate;
		}

		public long GetDateOfSave()
		{
			if (tocEntry == null)
			{
				UnityEngine.Debug.Log("why is this null?");
				// Returns -1 when there is no TOC entry; GetTimeSinceSave and RenderLoadButton
				// then hit the DateTime constructor's range check.
				return -1L;
			}
			return tocEntry.saveFileDate;
		}

		public string GetVersionOfSave()
		{
			string version = (tocEntry != null) ? tocEntry.version : "";
			// A missing entry or a null version both give an empty string, which RenderLoadButton
			// treats as no version line.
			return string.IsNullOrEmpty(version) ? "" : version;
		}

		public int GetTimeSpanInMinutes()
		{
			// Rounds down to whole minutes: 90.7 minutes gives 90.
			return (int)Math.Floor(GetTimeSinceSave().TotalMinutes);
		}
	}
}
