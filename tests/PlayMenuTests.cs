/*
 * Goes through the program's start and its menus. The tests change the resolution from the main
 * menu and then restart the engine loop, turn on zoom from the pause menu's settings, and quit
 * through the pause menu's confirmation. Settings holds the path prefix of the settings panel's
 * controls.
 */
using UnityEngine;
using Xunit;

/// <summary>The program's start and its menus: the main menu, settings (from the menu and from the
/// pause menu in play), the load list, and a new start of the program keeping the preferences.</summary>
public class PlayMenuTests : GameTest
{
    const string Settings = "UIManager/UI/UI_Settings/";

    [Fact]
    public void AResolutionApplied_IsTheWindowsSizeAfterANewStart()
    {
        ToTheMenu();
        Click(MainMenuButtons + "settings");
        // One step up in resolution, once applied, is expected to give a 1024×576 window.
        Click(Settings + "resolution/up");
        Click(Settings + "apply");
        Assert.Equal((1024, 576), (Screen.width, Screen.height));

        // Reset and StartPlayer start the program anew. Keeping 1024×576 afterwards shows that the
        // setting was stored and reapplied.
        EngineLoop.Reset();
        EngineLoop.StartPlayer();
        Assert.Equal((1024, 576), (Screen.width, Screen.height));
    }

    [Fact]
    public void ZoomTurnedOnInThePauseMenusSettings_BringsTheCameraNearer()
    {
        InPlay();
        Playing();
        // The camera is snapped to its default first, so the baseline distance and field of view
        // are not taken mid-lerp.
        CameraLerp.InstantDefault();
        Camera cam = Camera.main;
        float far = Vector3.Distance(cam.transform.position, Player.instance.transform.position), fov = cam.fieldOfView;
        Press("Pause");
        Click("UIManager/UI/UI_PauseMenu/settings");
        Click(Settings + "zoom");
        Click(Settings + "apply", 60);
        // Zoom must bring both the distance and the field of view down by at least 10 percent.
        Assert.InRange(Vector3.Distance(cam.transform.position, Player.instance.transform.position), 0.1f, far * 0.9f);
        Assert.InRange(cam.fieldOfView, 1f, fov * 0.9f);
    }

    [Fact]
    public void QuitInThePauseMenu_AsksFirst_ThenQuits()
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        InPlay();
        Playing();
        Press("Pause");
        Click("UIManager/UI/UI_PauseMenu/quit");
        Assert.False(quit);
        Assert.Equal(UI_Settings.quitAlert.ToString(), Opened<UI_ConfirmationDialog>().text.text);
        Click("UIManager/UI/UI_ConfirmationDialog/box/yuh");
        // Application.quitting is a static event, so the handler is removed again once the quit
        // has been seen.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
