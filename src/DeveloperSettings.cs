/*
 * Holds developer and build configuration. The build branch is fixed to release and the build type
 * to egs. Version arrays and strings are built from BuildProperties.version. Camera zoom and field
 * of view follow linear mappings, and the dev tool toggles decide which debug features show.
 * Static members reach the instance through DataLibrary, which provides it only while services and
 * the game are running.
 */
using UnityEngine;
using LaundryBear;
using Context;
using Rewired;
using Steamworks;

public class DeveloperSettings : ScriptableObject
{
	public enum AuthType {none,}

	public const AuthType authType = AuthType.none;
	public enum DevToolsType { toolsOnly_noUgly, all }
	public enum BuildBranch { legacy, stable, experimentalDebug, external_preview, release, releaseExperimental, developerDebug, internalDevOrTrailer, }
	public DevTools devTools;
	public DevToolsType devToolsType;

	public enum ControlScheme { controller, keyboardAndMouse, justKeyboard }
	/// <summary>
	/// Named by UI_TooltipHUD's using alias; no value of it is used.
	/// </summary>
	public enum PlayerToggle { }
	public enum DevTools { off, editorOnly, on }
	public const int versionVariant = 0;
	
	
	public float altFreeCamSpeed;
	public float altFreeCamMoveSpeed = 1;
	public float altFreeCamLerpFactor = 1;
	public bool disableInteractableHighlighting;
	public bool whenChoosingRandomOobletForceSpecies;
	public OobletSpecies species;
	public string renameMeshTo;
	public bool massDevToolsEnabled;
	
	
	public long dateOfBuild;
	/// <summary>
	/// zoomMode falls back to 0 when there are no user prefs. On PC the offset is on only for
	/// zoomMode 1, while elsewhere it is on unless zoomMode is -1, so with no prefs it is off on PC
	/// and on elsewhere.
	/// </summary>
	public static bool toggleCameraOffset {
		get {
			var prefs = MetaManager.I ().UserPrefs ();
			int camZoom = prefs == null ? 0 : prefs.zoomMode;

			if (BuildProperties.pc)
				return camZoom == 1;
			else
				return camZoom != -1;
		}
	}
	/// <summary>
	/// Applies a linear map: src 10 gives 10 * 0.8125 - 0.615 = 7.51.
	/// </summary>
	internal static float TranslateZoom (float src)
	{
		return src * zoomMultiplier + zoomOffset;
	}

	/// <summary>
	/// Applies a linear map: src 60 gives 60 * 0.64 + 6.825 = 45.225.
	/// </summary>
	internal static float TranslateFOV (float src)
	{
		return src * fovMultiplier + fovOffset;
	}

	public const float zoomOffset = -.615f;
	public const float zoomMultiplier = .8125f;
	public const float fovOffset = 6.825f;
	public const float fovMultiplier = .64f;

	public bool muteMusicByDefault = true;
	public bool clearsightEnabled = true;
	public bool allowOnGUIDebug;
	public uint steam_appID;
	public WorldItemManager.CropTag[] autoFillCrops;
	public OobletSpecies[] autoFillCrops_ooblets;

	public const bool disableAch = true;

	public bool tickA;
	
	public const bool autoSave = true;

	public bool debugMode_dialogue;
	public bool debugMode_cutscenes;
	public bool forceError;

	public int[] version {
		get {
			return BuildProperties.version;
		}
	}
	/// <summary>
	/// Builds seven entries: the first three from BuildProperties.version, then versionVariant,
	/// then the fixed values 4, 3 and 0. BuildProperties.version needs at least three entries.
	/// </summary>
	public static int[] VersionArr ()
	{
		int[] version = BuildProperties.version;
		return new int[] { version [0], version [1], version [2], versionVariant, 4, 3, 0 };
	}
	/// <summary>
	/// The suffix is "_", the letter at index versionVariant, then "_a"; with versionVariant 0 that
	/// is "_a_a". includeVersionVariant appends versionVariantStrEApart, which is empty, so it
	/// leaves the result unchanged. Version 1.2.3 gives "v1.2.3_a_a", or "1_2_3_a_a" when fileSafe.
	/// </summary>
	public static string VersionString (bool includeVersionVariant, bool fileSafe = false) 
	{
		string versionVariantStr = "";
		versionVariantStr += "_";
		versionVariantStr += "abcdefghijklmnopqrstuvwxyz".Substring (versionVariant, 1);
		versionVariantStr += "_";
		versionVariantStr += "abcdefghijklmnopqrstuvwxyz".Substring (0, 1);
		
		string versionVariantStrEApart = "";
		var version = new int [] { BuildProperties.version [0], BuildProperties.version [1], BuildProperties.version [2] };
		string v_ret = "";
		v_ret += (fileSafe ? "" : "v") + version [0] + "." + version [1] + "." + version [2] + (includeVersionVariant ? versionVariantStrEApart : "") + versionVariantStr;
		
		if (fileSafe)
			v_ret = v_ret.Replace (".", "_");

		return v_ret;
	}
	/// <summary>
	/// Reads buildBranch through Get, so DataLibrary must be available. Because buildBranch is
	/// fixed to release, the result comes from the editor and debug-build checks.
	/// </summary>
	internal static bool DebugBuild ()
	{

		return Get ().buildBranch == BuildBranch.developerDebug || Application.isEditor || Debug.isDebugBuild;
	}

	internal bool Experimental ()
	{
		return buildBranch == BuildBranch.experimentalDebug || buildBranch == BuildBranch.releaseExperimental;
	}

	public bool IsEarlyAccess ()
	{
		return !IsFullRelease ();
	}

	/// <summary>
	/// Requires exactly three version entries with a major part of at least 1. For example, 0.9.2
	/// counts as early access and 1.0.0 as a full release.
	/// </summary>
	public bool IsFullRelease ()
	{
		return version != null && version.Length == 3 && version [0] >= 1;
	}

	public string ShortVersionString ()
	{
		return version [0] + "." + version [1] + "." + version [2];
	}
	
	public static DeveloperSettings Get ()
	{
		return DataLibrary.Get ().devSettings;
	}

	/// <summary>
	/// Fixed to release, so Experimental always returns false and DebugBuild never passes on the
	/// branch check.
	/// </summary>
	public BuildBranch buildBranch =>
			BuildBranch.release;

	public enum BuildType
	{
		steam, xboxLegacy_unused, none, egs, Switch, xboxOne, xboxSeries, psn, xboxSeriesKIT
	}

	public BuildType buildType {
		get {
			return BuildType.egs;
		}
	}

	/// <summary>
	/// Matches PrettyDevTools, with one more gate: devToolsType must be all. toolsOnly_noUgly turns
	/// these tools off even when devTools is on.
	/// </summary>
	public bool UglyDevTools ()
	{
		if (devToolsType == DevToolsType.toolsOnly_noUgly)
			return false;
		if (devTools == DevTools.on)
			return true;
		else if (devTools == DevTools.editorOnly && Application.isEditor)
			return true;
		return false;
	}

	public bool PrettyDevTools ()
	{
		if (devTools == DevTools.on)
			return true;
		else if (devTools == DevTools.editorOnly && Application.isEditor)
			return true;
		return false;
	}
	public bool disableLookAtInteractables;
	/// <summary>
	/// Order matters here: the UI toggle and the first two assignments read the old flag, and the
	/// last line reads the flipped one. Turning mass mode on shows the UI, turns highlighting and
	/// clearsight on and disableLookAtInteractables off; turning it off hides and turns off all of
	/// them, the state that the alt free camera keeps (InputController.BeginAFC).
	/// </summary>
	public void BulkDevTools ()
	{
		if (!PrettyDevTools ())
			return;
		
		ManagerSingleton<UIManager>.I ().ToggleUI (!massDevToolsEnabled);

		disableInteractableHighlighting = massDevToolsEnabled;
		clearsightEnabled = !massDevToolsEnabled;
		massDevToolsEnabled = !massDevToolsEnabled;
		disableLookAtInteractables = !massDevToolsEnabled;

	}



}
