/*
 * Starts the main menu scene. It fades from black, optionally loads a background scene and points
 * the camera at it, then sets up the platform user or storage and opens the first menu panels.
 * Start waits one frame before MenuInit. With onAwake set, MenuInit starts the visuals, the music
 * and MainMenuRoutine. That routine's fade completion leads to
 * MainMenuRoutine_SetupUserAndStorage, then to LoadTocAndMainMenu and MainMenuPanelsA.
 * MainMenuPanelsB is a separate static step that opens the logo and main menu panels.
 */
using Prime31.ZestKit;
using SoldeNix.PlatformServices;
using System.Collections;
using UnityEngine;
using System;
using SoldeNix;
using UnityEngine.SceneManagement;

public class NewMMController : MonoBehaviour
{
  public bool onAwake = false;
  public enum MMVisuals { none, random, badgetownSteps, tuds, legsyDancing, frunbuns, frunbuns2, water }
  public MMVisuals mmVisuals;
  private void MenuInit()
  {
    FadeInFadeOut.I().ReturnedToMainMenu();
    ZestKit.removeAllTweensOnLevelLoad = false;
    ZestKit.enableBabysitter = true;
    // Without onAwake, only the fade notice and tween settings above are applied, and no visuals,
    // music or menu routine start.
    if (!onAwake)
    {
      return;
    }

    StartCoroutine(LoadMMVisuals());
    ManagerSingleton<MusicManager>.I().TransitionToThisMusic(AudioLibrary.Get().GetAmbienceFor("NewMainMenu").RandomMusicBecauseSceneChanged(), 0.1f, 0, 1);
    StartCoroutine(MainMenuRoutine());
  }
  private void Start()
  {
    MetaManager.gameHasProgressedBeyondGameLoader = true;
    // The screen starts fully black; MainMenuRoutine later fades it out.
    FadeInFadeOut.I().SetValue(1, true);
    StartCoroutine(LoadInitMenu());
  }

  IEnumerator LoadInitMenu()
  {
    yield return null;
    MenuInit();
  }
  public CameraSetting[] cameraSettings;
  IEnumerator LoadMMVisuals()
  {
    if (mmVisuals == MMVisuals.random)
    {
      // Random.Range with ints excludes the upper bound, so this picks from index 2 to the last
      // value and never none or random itself. With eight values, that is 2 to 7.
      mmVisuals = (MMVisuals)UnityEngine.Random.Range(2, Enum.GetNames(typeof(MMVisuals)).Length);
    }
    switch (mmVisuals)
    {
      case MMVisuals.badgetownSteps:
      case MMVisuals.frunbuns:
      case MMVisuals.water:
      case MMVisuals.tuds:
      case MMVisuals.legsyDancing:
      case MMVisuals.frunbuns2:
        SceneService ss;
        ServiceLocator.TryGetService(out ss);
        // Every concrete choice loads the same additive scene; none loads nothing.
        ss.LoadScene("bt_ForMM", LoadSceneMode.Additive);
        break;
    }

    // Polls once per frame until a CameraLerp instance exists, since it is used right after.
    while (CameraLerp.instance == null)
    {
      yield return null;
    }

    Transform target = null;
    CameraSetting setting = null;
    switch (mmVisuals)
    {
      // Only this view uses the second camera setting. For none, both stay null, so the camera
      // keeps its current setting and gets a null target.
      case MMVisuals.badgetownSteps:
        setting = cameraSettings[1];
        target = transform.Find("camTarget_tumbleBuddies").transform;
        break;
      case MMVisuals.legsyDancing:
        setting = cameraSettings[0];
        target = transform.Find("camTarget_legsy").transform;
        break;
      case MMVisuals.frunbuns:
        setting = cameraSettings[0];
        target = transform.Find("camTarget_frunbuns").transform;
        break;
      case MMVisuals.frunbuns2:
        setting = cameraSettings[0];
        target = transform.Find("camTarget_frunbuns2").transform;
        break;
      case MMVisuals.water:
        setting = cameraSettings[0];
        target = transform.Find("camTarget_water").transform;
        break;
      case MMVisuals.tuds:
        setting = cameraSettings[0];
        target = transform.Find("camTarget_tuds").transform;
        break;
    }

    CameraLerp.InstantSwitch(target, (setting == null) ?
      (CameraLerp.instance.cameraSetting) : (setting)
      );

    // winter stuff is necessary to intercept the lighting manager to not mess up season scheduling
    if (GameManager.WinterDate())
    {
      var list = DataLibrary.Get().GetLightingPresetByTags(GameManager.DayTag.snowy, LightingSceneTag.defaultOutdoors);
      // The same snowy preset fills all three day slots.
      LightingSystem.instance.days = new DaySchedule[] { list, list, list };
      LightingSystem.instance.newTime = 1167;
    }
  }

  IEnumerator MainMenuRoutine()
  {
    FadeInFadeOut.I().SetValue(1, true);

    // 3 seconds is hacky, but necessary to carefully prioritize initialization behaviour.
    yield return new WaitForSecondsRealtime(3f);
    // Starts after three real-time seconds, which do not depend on time scale.
    StartCoroutine(FadeInFadeOut.I().BeginFadeToNotBlack(1, 0, FadeInFadeOut.fademode.circle));
    // The handler goes on the fade's completion delegate, so user and storage setup starts only
    // once this fade finishes.
    FadeInFadeOut.I().completeDelegate += delegate
    {
      MainMenuRoutine_SetupUserAndStorage();
    };
    yield return null;
  }

  void MainMenuRoutine_SetupUserAndStorage()
  {
    // On platforms with users, a missing current user stops here at the engagement screen.
    // Otherwise storage is created first, and the menu loads only if that succeeds; a failure is
    // only logged.
    if (ServiceLocator.GetService<IPlatform>().SupportsUsers)
    {
      if (ServiceLocator.GetService<ServiceManager>().GetCurrentUser() == null)
      {
        var escreen = ManagerSingleton<UIManager>.I().GetPanel<UI_PlatformEngagementScreen>();
        escreen.SetTextForPlatform();
        return;
      }
      else
      {
        LoadTocAndMainMenu();
      }
    }
    else
    {
      ServiceLocator.GetService<ServiceManager>().CreateStorage(success =>
      {
        if (success)
        {
          LoadTocAndMainMenu();
        }
        else
        {
          Debug.LogError("Somehow couldn't create a storage object for what is very likely a PC platform. Oh No?!");
        }
      });
    }
  }

  void LoadTocAndMainMenu()
  {
    // The panels and the camera snap run inside the LoadIfNull callback.
    OobSave.OobletsTOC.LoadIfNull(()=> {
      MainMenuPanelsA();
      try
      {
        // An exception from the snap is logged and does not escape the callback; the panels are
        // already open by then.
        CameraLerp.instance.InstantSnapToState();
      }
      catch { Debug.LogError("cameralerp missing"); }
    });
  }

  public static void MainMenuPanelsA()
  {
    ManagerSingleton<UIManager>.I().GetPanel<UI_DevNews>();
    UI_Eula.OpenIfNeverAgreed();
    if (DeveloperSettings.Get().Experimental())
    {
      ManagerSingleton<UIManager>.I().GetPanel<UI_ExperimentalInfo>();
    }
  }
  public static void MainMenuPanelsB()
  {
    // The user info panel appears only where multiple users are supported.
    if (ServiceLocator.GetService<IUserService>().SupportsMultipleUsers())
    {
      ManagerSingleton<UIManager>.I().GetPanel<UI_PlatformUserInfo>();
    }
    // Raises the logo by 100 × 2.6951 ≈ 269.5 units, with 0.52 passed as the second argument.
    ManagerSingleton<UIManager>.I().GetPanel<UI_AnimatedLogo>().OffsetPositionAndScale(new Vector2(0, 100f * 2.6951f), 0.52f);
    ManagerSingleton<UIManager>.I().GetPanel<UI_NewMainMenu>();
  }
}
