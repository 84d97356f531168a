/*
 * Boots the game, reaches settings by clicking through the EULA, news and main menu buttons, and
 * reads the panel's eight value texts as one pipe-joined string. Changes are then applied or
 * cancelled. EngineLoop.Reset followed by StartPlayer acts as a fresh start, so the stored
 * preferences are read back through a newly opened panel. Other tests cover a held volume arrow,
 * the control scheme screen, the credits and clearing saves.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The settings panel from the main menu: what the player changes there is stored under the data folder and
/// applied again on the next start.</summary>
public class SettingsTests : GameTest
{
    const string Panel = "UIManager/UI/UI_Settings/";

    static UI_Settings OpenSettings(bool fresh = true)
    {
        Boot();
        // The EULA is clicked only on a first boot; after a restart the tests pass false and
        // expect no EULA panel.
        if (fresh) Click("UIManager/UI/UI_Eula/agree");
        Click("UIManager/UI/UI_DevNews/play");
        Click("UIManager/UI/UI_NewMainMenu/buttons/settings");
        return Opened<UI_Settings>();
    }

    static string Shown(UI_Settings s)
    {
        // The order is window mode, quality, resolution, music, sfx, farm mode, large UI and
        // lightning, matching the expected strings.
        return string.Join("|", s.windowedText.text, s.graphicsQualityText.text, s.resolutionText.text, s.musicVolText.text,
            s.sfxVolText.text, s.farmModeText.text, s.largeUIText.text, s.lightningToggleText.text);
    }

    [Fact]
    public void ChangesApplied_AreKeptAfterANewStart()
    {
        var s = OpenSettings();
        Assert.Equal("off|beautiful|1920 x 1080|100%|100%|on|off|on", Shown(s));
        foreach (string button in new[] { "music/down", "music/down", "sfx/down", "resolution/down", "quality/up", "windowed", "farmMode", "largeUI", "lightning" })
            Click(Panel + button);
        // Two music steps take 100% to 96% and one sfx step takes it to 98%, so each arrow click
        // moves the volume by 2%. Resolution down reaches 1920 x 1200, quality up reaches
        // fantastic, and each of the four toggles flips.
        Assert.Equal("on|fantastic|1920 x 1200|96%|98%|off|on|off", Shown(s));
        Click(Panel + "apply");
        Assert.Null(Opened<UI_Settings>());

        EngineLoop.Reset();
        EngineLoop.StartPlayer();
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        // After the restart, fantastic is expected to be applied as quality level 5.
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal("on|fantastic|1920 x 1200|96%|98%|off|on|off", Shown(OpenSettings(false)));
    }

    [Fact]
    public void Cancel_PutsTheVolumeBack_AndStoresNoToggle()
    {
        var s = OpenSettings();
        Click(Panel + "music/down");
        Click(Panel + "windowed");
        Press("Cancel");
        // The panel may already be destroyed or still in its closing state, so either is accepted.
        Assert.True(s == null || s.closing);

        EngineLoop.Reset();
        EngineLoop.StartPlayer();
        // The values after the restart match the defaults: the lowered music was put back and the
        // windowed toggle was never stored.
        Assert.Equal("off|beautiful|1920 x 1080|100%|100%|on|off|on", Shown(OpenSettings(false)));
    }

    [Fact]
    public void HoldingAVolumeArrow_Repeats_FasterUntilReleased()
    {
        var s = OpenSettings();
        GameObject down = GameObject.Find(Panel + "music/down");
        ExecuteEvents.Execute(down, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
        // Pointer-down alone steps the volume once, to 98%, and three 0.3-second frames of holding
        // add a second step to 96%.
        Assert.Equal("98%", s.musicVolText.text);
        Frames(3, 0.3f);
        Assert.Equal("96%", s.musicVolText.text);
        Frames(5, 0.3f);
        ExecuteEvents.Execute(down, new PointerEventData(EventSystem.current), ExecuteEvents.pointerUpHandler);
        Frames(5, 0.3f);
        // Five more held frames reach 92%, and the release stops it there. The stored preference
        // is read here, not the label.
        Assert.Equal(0.92f, MetaManager.I().UserPrefs().musicVolume, 3);
    }

    [Fact]
    public void Controls_StepThroughTheSchemes_AndCreditsClose()
    {
        OpenSettings();
        Click(Panel + "controls");
        Assert.Equal("keyboard and mouse", Opened<UI_Remapping>().schemeName.text);
        Click("UIManager/UI/UI_Remapping/next");
        Assert.Equal(DeveloperSettings.ControlScheme.justKeyboard, MetaManager.I().ControlScheme());
        Assert.Equal("switching to keyboard", Opened<UI_BetterLittleAlert>().message.text);
        Click("UIManager/UI/UI_Remapping/back");
        Assert.Null(Opened<UI_Remapping>());

        Click(Panel + "credits");
        Assert.NotNull(Opened<UI_Credits>());
        // A hundred one-second frames let the credits run out and close without any input.
        Frames(100, 1f);
        Assert.Null(Opened<UI_Credits>());
    }

    [Fact]
    public void ClearSaveData_RemovesTheSavesAndThePreferences()
    {
        // An empty save folder named gm_a is made before settings open, so clearing has a save to
        // remove.
        Directory.CreateDirectory(Path.Combine(dataDir, "SaveData", "gm_a"));
        OpenSettings();
        Click(Panel + "music/down");
        Click(Panel + "clearSave");

        Assert.Empty(Directory.GetDirectories(Path.Combine(dataDir, "SaveData")));
        // The saves index must no longer list gm_a, and the stored preferences entry must be
        // empty, even though music was lowered just before clearing.
        Assert.DoesNotContain("gm_a", File.ReadAllText(Path.Combine(dataDir, OobSave.OobletsTOC.path)));
        Assert.Equal("", PlayerPrefs.GetString(MetaManager.playerPrefsName, ""));
    }
}
