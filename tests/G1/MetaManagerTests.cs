using System.IO;
using OobSave;
using Rewired;
using SoldeNix;
using SoldeNix.PlatformServices;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;
using CS = DeveloperSettings.ControlScheme;
using R = MetaManager.UserPreferences.Resolution;

public class MetaManagerTests : G1Test
{
	static MetaManager M => MetaManager.I();

	[Fact]
	public void Preferences_AreAppliedAndKept()
	{
		Data();
		AudioManager.I().audioMixer = Blank<AudioMixer>("mixer");
		Assert.Equal(CS.keyboardAndMouse, M.ControlScheme());
		M.SetMusicVolume(0.5f);
		M.IncreaseSFXVolume(5f);
		M.SetWindowedTo(true);
		M.SetResolutionTo(R._1280x720);
		M.SetQualityLevelTo(2);
		M.SetFarmToggleTo(false);
		M.SetZoomModeTo(true);
		Assert.True(Screen.width == 1280 && Screen.fullScreenMode == FullScreenMode.Windowed);
		Assert.Equal(MetaManager.Quality.pc_simple, MetaManager.GetCurrentQuality());
		Object.DestroyImmediate(M.gameObject);
		var next = M.UserPrefs();
		Assert.Equal(new[] { 0.5f, 1f }, new[] { next.musicVolume, next.sfxVolume });
		Assert.True(next.windowed && !next.farmToggle);
		Assert.Equal(new[] { (int)R._1280x720, 2, 0 }, new[] { next.resolution, next.qualityLevel, next.zoomMode });
	}

	[Fact]
	public void ControlScheme_SwitchesWithAnAlert_NotInBattle_PadIdFollows()
	{
		Data();
		CommonViews();
		int switched = 0;
		M.controlSwitchDelegate += () => switched++;
		M.SetControlSchemeTo(CS.controller, true);
		Assert.True(M.ControlScheme() == CS.controller && switched == 1 && Open<UI_BetterLittleAlert>().message.text == "switching to controller");
		GM.currentState = GameManager.GameState.battle;
		M.SetControlSchemeTo(CS.justKeyboard);
		Assert.Equal(CS.controller, M.ControlScheme());
		Joystick a = ReInput.controllers.AddJoystick("A"), b = ReInput.controllers.AddJoystick("B");
		M.SetControllerIdTo(b.id);
		Assert.Equal(1, M.ControllerIndex());
		ReInput.controllers.RemoveJoystick(b);
		Assert.True(M.GetControllerId() == a.id && M.ControllerId() == a.id);
	}

	[Fact]
	public void Autosave_AfterAMinute_ThenEvery3_RetriedWhileUnsafe()
	{
		Data();
		CommonViews();
		_ = GM;
		new GameObject("Player").AddComponent<Player>().transform.position = Vector3.one;
		M.EnterState(MetaManager.MetaManagerState.game);
		M.gameName = "g1";
		string save = Path.Combine(dataDir, "SaveData", "g1");
		Frames(59, 1f);
		Assert.False(File.Exists(Path.Combine(save, "0.sav")));
		Frames(2, 1f);
		Assert.Equal("Saving...", Open<UI_BetterLittleAlert>().message.text);
		var saved = JsonUtility.FromJson<NewSaveManager.AllSaveableData>(File.ReadAllText(Path.Combine(save, "0.sav")));
		Assert.Equal(Vector3.one, saved.listOfMetaManager[1].lastKnownPosition);
		M.dontAllowSave = true;
		Frames(185, 1f);
		Assert.False(File.Exists(Path.Combine(save, "1.sav")));
		M.dontAllowSave = false;
		Frames(11, 1f);
		Assert.True(File.Exists(Path.Combine(save, "1.sav")));
	}

	[Fact]
	public void LoadGameViaPath_LoadsIntoTheSavedScene_OrSaysItIsMissing()
	{
		Data();
		CommonViews();
		new GameObject("Player").AddComponent<Player>();
		M.gameName = "g1";
		GM.currentScene = SceneTag.playerFarm;
		NewSaveManager.I().SaveGame();
		M.LoadGameViaPath(new OobletsTOC.SaveGame { gameName = "g1" });
		Assert.True(M.state == MetaManager.MetaManagerState.game && GameObject.Find("EventChains") != null);
		Assert.Equal(SceneTag.playerFarm, GM.sceneTransition.scene);
		M.LoadGameViaPath(new OobletsTOC.SaveGame { gameName = "gone" });
		Assert.Equal("This file doesn't seem to exist", UI_ErrorTip.instance.textContainer.text);
	}

	[Fact]
	public void Saves_AreListedAndCleared()
	{
		Data();
		foreach (string d in new[] { "a", "b" }) Directory.CreateDirectory(Path.Combine(dataDir, "SaveData", d));
		string[] listed = null;
		MetaManager.GetExistingSaves(paths => listed = paths);
		Assert.Equal(new[] { "SaveData/a", "SaveData/b" }, listed);
		MetaManager.ClearSaveData();
		Assert.True(Directory.GetDirectories(Path.Combine(dataDir, "SaveData")).Length == 0 && File.Exists(Path.Combine(dataDir, OobletsTOC.path)));
	}

	[Fact]
	public void Quit_GoesThroughThePlatform()
	{
		Data();
		ServiceLocator.RegisterService<IPlatform>(new PCPlatform());
		bool quit = false;
		System.Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		M.QuitRoutine();
		Application.quitting -= onQuit;
		Assert.True(quit);
	}
}
