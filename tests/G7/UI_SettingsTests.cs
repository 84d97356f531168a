using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_SettingsTests : G7Legacy
{
	MetaManager.UserPreferences prefs;

	UI_Settings Settings()
	{
		AudioManager.I().audioMixer = Blank<UnityEngine.Audio.AudioMixer>("mixer");
		MetaManager.I().userPrefs = null;
		prefs = MetaManager.I().UserPrefs();
		prefs.musicVolume = 0.46f;
		prefs.lightningToggled = -1;
		View<UI_Settings>();
		var s = Open<UI_Settings>();
		s.Init(true);
		return s;
	}

	static string Shown(UI_Settings s) => string.Join("|", s.windowedText.text, s.largeUIText.text, s.lightningToggleText.text,
		s.zoomToggleText.text, s.graphicsQualityText.text, s.resolutionText.text, s.musicVolText.text);

	[Fact]
	public void Init_ShowsSettings_TogglesChangeThem()
	{
		var s = Settings();
		Equal("off|off|off|off|beautiful|1920 x 1080|46%", Shown(s));
		s.WindowedToggle();
		s.EnlargedUIToggle();
		s.LightningToggle();
		s.ZoomToggle();
		s.ResolutionInc(-1);
		s.QualitySettingsInc(2);
		Equal("on|on|on|on|fastest|1920 x 1200|46%", Shown(s));
		False(prefs.windowed);
	}

	[Fact]
	public void HoldingVolume_Repeats()
	{
		var s = Settings();
		s.MusicButtonDown(1);
		Equal("48%", s.musicVolText.text);
		Frames(3, 0.3f);
		Equal("50%", s.musicVolText.text);
		Frames(5, 0.3f);
		s.VolumeButtonUp();
		Frames(5, 0.3f);
		Equal(0.54f, prefs.musicVolume, 3);
	}

	[Fact]
	public void Apply_StoresTheChoices()
	{
		var s = Settings();
		int raised = 0;
		SetStatic(typeof(UI_Settings), "QualityLevelChanged", (System.Action)(() => raised++));
		s.WindowedToggle();
		s.ZoomToggle();
		s.ResolutionInc(3);
		s.QualitySettingsInc(-1);
		s.Apply();
		True(raised == 1 && s.closing && prefs.zoomMode == 1 && !Screen.fullScreen);
		Equal(3, QualitySettings.GetQualityLevel());
		Contains("\"resolution\":3", PlayerPrefs.GetString(MetaManager.playerPrefsName, ""));
	}

	[Fact]
	public void Cancel_RevertsVolume()
	{
		var s = Settings();
		s.MusicInc(-5);
		View<UI_GenericModal>();
		var modal = Open<UI_GenericModal>(5);
		Press("Cancel");
		False(s.closing);
		modal.BeginClose();
		Press("Cancel");
		True(s.closing);
		Equal(0.46f, prefs.musicVolume);
	}

	[Fact]
	public void ImStuck_MovesThePlayerOut()
	{
		var player = new GameObject("player").AddComponent<Player>();
		new GameObject("scene").AddComponent<SceneData>();
		var hook = Add<Transform>(new GameObject("door").AddComponent<SceneEntrance>(), "player");
		hook.position = new Vector3(10, 0, 0);
		hook.forward = Vector3.right;
		View<UI_PauseMenu>();
		var pause = Open<UI_PauseMenu>();
		var s = Settings();
		s.StuckButton();
		Near(new Vector3(11, 0, 0), player.transform.position);
		True(s.closing && pause.closing);
	}

	[Fact]
	public void AlertStrings()
	{
		ErrorTips();
		InputController.I();
		Rewired.ReInput.controllers.AddJoystick("Pad");
		Equal("Controller \"Pad\" has connected!", Tip);
	}
}
