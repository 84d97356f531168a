/*
 * Keeps pending settings while the panel is open and writes them to MetaManager only in Apply.
 * Volume is the exception: it changes live, and a cancel restores the values captured in Init.
 * Init reads the current preferences, hides graphics options when the platform forbids changing
 * them, and hides in-game options outside a running game. Each toggle or cycle method changes one
 * desired value and redraws every label through DisplayText. Holding a volume button repeats the
 * step from Update at a shrinking interval.
 */
using UnityEngine;

using TMPro;
using UnityEngine.UI;
using Rewired;
using System;
using SoldeNix;

public class UI_Settings : UI_Panel
{
    public TMP_Text windowedText;
    public TMP_Text graphicsQualityText;
    public TMP_Text musicVolText;
    public TMP_Text sfxVolText;
    public TMP_Text resolutionText;
    public TMP_Text farmModeText;
    public TMP_Text largeUIText;
    public TMP_Text lightningToggleText;
    public TMP_Text zoomToggleText;

    public MetaManager.UserPreferences.Resolution desiredResolution;
    public GameObject[] pcSpecificSettings;
    [Tooltip("These settings are stored in game saves and can't show up in the main menu")]
    public GameObject[] runningGameSpecificSettings;
    public int desiredGraphicsQuality;


    public bool desiredWindowed;
    public bool desiredFarmToggled;
    public bool desiredEnlargedUI;
    public bool desiredZoomMode;
    public bool desiredLightningToggled;

    /// <summary>
    /// Records which volume button is held. noneDown stops the auto-repeat in Update.
    /// </summary>
    VolumeState volStateTracker;

    /// <summary>
    /// Auto-repeat timing in seconds. The first repeat comes after initialTimerAmt, and each repeat
    /// multiplies the interval by timerSpeedupRate, down to minTimerAmt. With the defaults the
    /// intervals run 0.8, 0.64, 0.512, 0.41, 0.33, 0.26, 0.21, then 0.2 from then on.
    /// </summary>
    public float initialTimerAmt = 0.8f;
    public float timerSpeedupRate = 0.8f;
    public float minTimerAmt = 0.2f;
    /// <summary>
    /// volLoopProgress adds up unscaled time toward volLoopTimer. volDirection is the sign passed
    /// by the button and is applied on every step.
    /// </summary>
    float volLoopTimer;
    float volLoopProgress;
    int volDirection;

    /// <summary>
    /// The original volumes are snapshots from Init, used by RevertVolume. The desired volumes are
    /// read back from preferences after each change, so the label shows what MetaManager stored.
    /// </summary>
    public float desiredMusicVol;
    public float originalMusicVol;
    public const string musicChannel = "userMusicVolume";
    public float desiredSfxVol;
    public float originalSfxVol;
    public const string sfxChannel = "userSFXVolume";
    public const float maxVol = 1f;
    public const float minVol = 0f;
    /// <summary>
    /// Each step moves volume by volInc, so going from 0 to 1 takes 50 steps.
    /// </summary>
    public const float volInc = .02f;

    public GameObject clearSaveBtn;

    static public TextObject gamepadAlert;
    static public TextObject kbmAlert;
    static public TextObject experimetnalAlert;
    static public TextObject quitAlert;
    static public TextObject savingAlert;
    static public TextObject cantSave;
    static public TextObject controllerConnectedAlert;
    static public TextObject controllerDisconnectedAlert;

    /// <summary>
    /// DisplayText calls ToString on onText and offText, so LocalizeStrings must have run before
    /// the panel is drawn.
    /// </summary>
    static public TextObject onText;
    static public TextObject offText;

    static public TextObject controllerConnected_generic;
    static public TextObject controllerDisconnected_generic;

    /// <summary>
    /// Raised by Apply after graphics quality is set, and only when graphics changes are permitted.
    /// </summary>
    public static event Action QualityLevelChanged;

    public void Credits()
    {
        ManagerSingleton<UIManager>.I().GetPanel<UI_Credits>();
    }

    public static void LocalizeStrings()
    {
        gamepadAlert = TextObject.Create("UI_Misc/gamepadAlert", "You seem to be using a gamepad, do you want to enable gamepad mode?");
        kbmAlert = TextObject.Create("UI_Misc/kbmAlert", "You seem to be using keyboard & mouse, do you want to enable keyboard & mouse mode?");
        experimetnalAlert = TextObject.Create("UI_Misc/experimentalAlert", "This save file has been played in an experimental version. Are you sure you want to continue playing in stable?");
        quitAlert = TextObject.Create("UI_Misc/quitAlert", "Are you sure you want to quit ? Progress since your last save will be lost!");
        savingAlert = TextObject.Create("UI_Misc/savingAlert", "Saving...");
        cantSave = TextObject.Create("UI_Misc/cantSave", "You can't save right now");
        controllerConnectedAlert = TextObject.Create("UI_Misc/controllerAlert", "Controller \"{0}\" has connected!");
        controllerDisconnectedAlert = TextObject.Create("UI_Misc/controllerDisconnectedAlert", "Controller \"{0}\" has disconnected!");
        controllerConnected_generic = TextObject.Create("UI_Misc/controllerAlert_gen", "A controller has connected!");
        controllerDisconnected_generic = TextObject.Create("UI_Misc/controllerDisCon_gen", "A controller has disconnected!");
        onText = TextObject.Create("UI_Misc/settingTurnedOn", "on");
        offText = TextObject.Create("UI_Misc/settingTurnedOff", "off");
    }

    public void Init(bool onLaunchScreen)
    {
        // When graphics changes are not permitted, the desired graphics, windowed and resolution
        // values are not read here, and Apply skips them too.
        if (ServiceLocator.GetService<ServiceManager>().CanChangeGraphicsSettings() == false)
        {
            foreach (GameObject go in pcSpecificSettings)
            {
                go.SetActive(false);
            }
        }
        else
        {
            desiredGraphicsQuality = QualitySettings.GetQualityLevel();

            desiredWindowed = MetaManager.I().UserPrefs().windowed;
            // A stored resolution of -1 is written back as 0 before the cast, so cycling starts
            // from index 0.
            if (MetaManager.I().UserPrefs().resolution == -1)
            {
                MetaManager.I().UserPrefs().resolution = 0;
            }
            desiredResolution = (MetaManager.UserPreferences.Resolution)MetaManager.I().UserPrefs().resolution;
        }

        if (ServiceSingleton<GameManager>.I().gameRunning == false)
        {
            foreach (GameObject go in runningGameSpecificSettings)
            {
                go.SetActive(false);
            }
        }

        desiredFarmToggled = MetaManager.I().UserPrefs().farmToggle;
        desiredEnlargedUI = MetaManager.I().UserPrefs().EnlargedUIToggled();
        desiredZoomMode = DeveloperSettings.toggleCameraOffset;
        desiredLightningToggled = MetaManager.I().UserPrefs().LightningToggled();

        // Each volume is captured twice: the original for cancelling, the desired copy for display
        // and stepping.
        originalMusicVol = MetaManager.I().UserPrefs().musicVolume;
        desiredMusicVol = originalMusicVol;
        originalSfxVol = MetaManager.I().UserPrefs().sfxVolume;
        desiredSfxVol = originalSfxVol;

        DisplayText();
    }

    public void StuckButton()
    {
        if (WorldEventChain.ImStuckAllowed() == false)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(TextLibrary.youCantDoThatRightNow.ToString(), -1, false, true, true);
            return;
        }

        // With no player there is nothing to move, so both panels stay open.
        if (Player.HasInstance == false) { return; }

        ManagerSingleton<InputController>.I().ExitPrecisionMode();

        if (SceneData.instance != null)
        {
            // Moves the player one unit in front of the scene's notApplicable connection point,
            // facing the same way, then closes this panel and the pause menu. If any lookup on the
            // way is null, nothing happens.
            SceneEntrance connection = SceneData.instance.GetSceneConnection(SceneTag.notApplicable);
            if (connection != null)
            {
                Transform connectionPos = connection.Player();
                if (connectionPos != null)
                {
                    // Teleport takes a Transform, so a new empty GameObject is created to carry
                    // the target position and rotation.
                    Transform newPosition = new GameObject().transform;
                    newPosition.position = connectionPos.position + connectionPos.forward;
                    newPosition.rotation = connectionPos.rotation;

                    Player.instance.Teleport(newPosition);

                    BeginClose();
                    if (UI_PauseMenu.instance != null)
                    {
                        UI_PauseMenu.instance.BeginClose();
                    }
                }
            }
        }
    }

    private void ClearSaveData()
    {
        MetaManager.ClearSaveData();
        PlayerPrefs.DeleteAll();
    }

    public void DisplayVol(float volume, TMP_Text text)
    {
        // Maps volume onto 0 to 1 within the min to max range. With min 0 and max 1, a volume of
        // 0.46 stays 0.46 and is shown, rounded, as 46%.
        float percentVol = (minVol - volume) / (minVol - maxVol);
        percentVol *= 100f;
        text.text = Mathf.Round(percentVol).ToString() + "%";
    }

    public void DisplayText()
    {
        windowedText.text = desiredWindowed ? onText.ToString() : offText.ToString();
        farmModeText.text = desiredFarmToggled ? onText.ToString() : offText.ToString();
        largeUIText.text = desiredEnlargedUI ? onText.ToString() : offText.ToString();
        lightningToggleText.text = desiredLightningToggled ? onText.ToString() : offText.ToString();
        zoomToggleText.text = desiredZoomMode ? onText.ToString() : offText.ToString();

        // The quality index picks a Unity quality level name. MetaManager maps that name to its
        // Quality enum, which becomes a localized label.
        string fromRaw = QualitySettings.names[desiredGraphicsQuality];
        graphicsQualityText.text = LocalizedQSName(MetaManager.QualityNameToQuality(fromRaw));

        DisplayVol(desiredMusicVol, musicVolText);
        DisplayVol(desiredSfxVol, sfxVolText);
        resolutionText.text = ResolutionString();
    }

    string LocalizedQSName(MetaManager.Quality src)
    {
        // Each known pc quality uses a localization key built from the enum name, with an English
        // word as the fallback. Any other value shows its raw enum name.
        switch (src)
        {
           case MetaManager.Quality.pc_fastest:
               return TextObject.Create("UI_Misc/graphicsQuality_" + src, "fastest").ToString();
            case MetaManager.Quality.pc_fast:
               return TextObject.Create("UI_Misc/graphicsQuality_" + src, "fast").ToString();
            case MetaManager.Quality.pc_simple:
                return TextObject.Create("UI_Misc/graphicsQuality_" + src, "simple").ToString();
            case MetaManager.Quality.pc_good:
                return TextObject.Create("UI_Misc/graphicsQuality_" + src, "good").ToString();
            case MetaManager.Quality.pc_beautiful:
                return TextObject.Create("UI_Misc/graphicsQuality_" + src, "beautiful").ToString();
            case MetaManager.Quality.pc_fantastic:
                return TextObject.Create("UI_Misc/graphicsQuality_" + src, "fantastic").ToString();

            default:
                return src.ToString();
        }
    }
    public void WindowedToggle()
    {
        desiredWindowed = !desiredWindowed;
        DisplayText();
    }
    public void FarmModeToggle()
    {
        desiredFarmToggled = !desiredFarmToggled;
        DisplayText();
    }
    public void EnlargedUIToggle()
    {
        desiredEnlargedUI = !desiredEnlargedUI;
        DisplayText();
    }
    public void ZoomToggle()
    {
        // On console, turning zoom mode from on to off first asks for confirmation. The value
        // flips only when the dialog's action calls ConfirmZoomToggle.
        if (BuildProperties.console == true && desiredZoomMode == true)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>(null, 1).Init("Turning this off will slightly lower performance on some platforms. Is that alright?", 0, false);
            UI_ConfirmationDialog.instance.action += ConfirmZoomToggle;
        }
        else
        {
            ConfirmZoomToggle();
        }
    }
    public void ConfirmZoomToggle()
    {
        desiredZoomMode = !desiredZoomMode;
        DisplayText();
    }
    public void LightningToggle()
    {
        desiredLightningToggled = !desiredLightningToggled;
        DisplayText();
    }

    public void ResolutionInc(int amt)
    {
        int resolutionIndex = (int)desiredResolution;
        // CycleEnum wraps by the number of enum names, so the result is a position from 0 to
        // count-1 that is cast back to the enum.
        resolutionIndex = CycleEnum(resolutionIndex + amt, typeof(MetaManager.UserPreferences.Resolution));
        desiredResolution = (MetaManager.UserPreferences.Resolution)resolutionIndex; 
        DisplayText();
    }

    public void QualitySettingsInc(int amt)
    {
        int qualityIndex = desiredGraphicsQuality;
        // Wraps across Unity's quality levels. With six levels, stepping +1 from index 5 gives 0,
        // and stepping -1 from 0 gives 5.
        qualityIndex = CycleNumber(qualityIndex + amt, QualitySettings.names.Length);
        desiredGraphicsQuality = qualityIndex;
        DisplayText();
    }
    
    public string ResolutionString()
    {
        // Strips underscores from the enum name and splits it on 'x'. A name shaped like _1280x720
        // is shown as "1280 x 720".
        string[] resolution = desiredResolution.ToString().Replace("_", "").Split(char.Parse("x"));
        return resolution[0] + " x " + resolution[1];
    }

    public void MusicInc(int amt)
    {
        // The change goes straight to MetaManager so it can be heard while adjusting.
        // desiredMusicVol is read back afterward, so the label matches the stored value.
        MetaManager.I().IncreaseMusicVolume(amt * volInc);
        desiredMusicVol = MetaManager.I().UserPrefs().musicVolume;
        DisplayText();
    }
    
    public void SFXInc(int amt)
    {
        MetaManager.I().IncreaseSFXVolume(amt * volInc);
        desiredSfxVol = MetaManager.I().UserPrefs().sfxVolume;
        DisplayText();
    }

    public void SfxButtonDown(int dir)
    {
        // A press applies one step at once and arms the repeat timer. Update keeps stepping until
        // VolumeButtonUp is called or the volume reaches 0.
        volLoopTimer = initialTimerAmt;
        volStateTracker = VolumeState.sfxDown;
        volDirection = dir;
        volLoopProgress = 0;
        SFXInc(volDirection);
    }

    public void MusicButtonDown(int dir)
    {
        volLoopTimer = initialTimerAmt;
        volStateTracker = VolumeState.musicDown;
        volDirection = dir;
        volLoopProgress = 0;
        MusicInc(volDirection);
    }

    public void VolumeButtonUp()
    {
        volStateTracker = VolumeState.noneDown;
    }

    public static int CycleEnum(int i, Type enumType)
    {
        return CycleNumber(i, Enum.GetNames(enumType).Length);
    }

    public static int CycleNumber(int i, int length)
    {
        // C#'s % keeps the sign of the dividend, so -1 % 5 is -1, and adding length gives 4. 7 % 5
        // gives 2. A length of 0 throws DivideByZeroException.
        int wrapped = i % length;
        if (wrapped < 0) { wrapped += length; }
        return wrapped;
    }

    public void OpenControls()
    {
        ManagerSingleton<UIManager>.I().GetPanel<UI_Remapping>().Init(false);
    }

    public void Apply()
    {
        ServiceManager serviceManager;
        // Graphics values are committed only when a ServiceManager is registered and permits
        // graphics changes. The remaining toggles are always written before closing. Volume needs
        // no step here because it was already stored as it changed.
        if (ServiceLocator.TryGetService<global::ServiceManager>(out serviceManager) && serviceManager.CanChangeGraphicsSettings() == true)
        {
            MetaManager.I().SetResolutionTo(desiredResolution);
            MetaManager.I().SetWindowedTo(desiredWindowed);
            MetaManager.I().SetQualityLevelTo(desiredGraphicsQuality);
            QualityLevelChanged?.Invoke();
        }

        MetaManager.I().SetBigUIModeTo(desiredEnlargedUI);
        MetaManager.I().SetZoomModeTo(desiredZoomMode);
        MetaManager.I().SetFarmToggleTo(desiredFarmToggled);
        MetaManager.I().SetLightningToggleTo(desiredLightningToggled);
        BeginClose();
    }

    public void RevertVolume()
    {
        MetaManager.I().SetSFXVolume(originalSfxVol);
        MetaManager.I().SetMusicVolume(originalMusicVol);
    }

    private void Update()
    {
        // Input is handled only while this panel is the top modal and not closing, so cancel does
        // nothing while a confirmation dialog sits above it.
        if (ManagerSingleton<UIManager>.I().highestModal != this) { return; }
        if (closing == true) { return; }
        InputController controller;
        Rewired.Player input;
        InputController.GetInputObjects(out controller, out input);
        // Cancel restores the volume snapshots from Init. The other desired values are dropped,
        // since they were never written.
        if (controller.CancelBtn(input) == true)
        {
            RevertVolume();
            BeginClose();
        }

        if (volStateTracker == VolumeState.noneDown) { return; }
        volLoopProgress += Time.unscaledDeltaTime;
        if (volLoopProgress > volLoopTimer)
        {
            // Each repeat shortens the interval, clamped at minTimerAmt, and restarts the progress
            // count.
            volLoopTimer *= timerSpeedupRate;
            if (volLoopTimer < minTimerAmt)
            {
                volLoopTimer = minTimerAmt;
            }
            volLoopProgress = 0;
            if (volStateTracker == VolumeState.sfxDown)
            {
                SFXInc(volDirection);
                // The repeat stops by itself only when the stored volume equals 0. Otherwise it
                // continues until the button is released.
                if (MetaManager.I().UserPrefs().sfxVolume == 0)
                {
                    volStateTracker = VolumeState.noneDown;
                }
            } else
            {
                MusicInc(volDirection);
                if (MetaManager.I().UserPrefs().musicVolume == 0)
                {
                    volStateTracker = VolumeState.noneDown;
                }
            }
        }

    }

    enum VolumeState
    {
        noneDown, sfxDown, musicDown
    }
}
