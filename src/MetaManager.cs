/*
 * Keeps one persistent component that ties together autosave timing, the player's stored
 * preferences and the choice of controller. Update runs a timer that asks the save manager whether
 * saving is allowed, then shows an alert and saves. Save copies the player's position, rotation
 * and scene into fields that a separate save class writes out. Preferences live in the nested
 * UserPreferences class, which UserPrefs loads lazily from one PlayerPrefs JSON string; each
 * setter changes a field, applies it to the engine and writes the whole object back. Controller
 * and control-scheme changes raise controlSwitchDelegate so that listeners can react.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

using SoldeNix;
using SoldeNix.PlatformServices;

public class MetaManager : MonoBehaviour, SaveableClass
{
    public static bool gameHasProgressedBeyondGameLoader = false;
    public static bool correctSaves = true;

    /// <summary>
    /// Assigned by I() when no instance exists yet; every static helper here reaches the component
    /// through I().
    /// </summary>
    public static MetaManager instance;

    /// <summary>
    /// Changed only through EnterState in this class; EmptySceneLoaded reads it to decide which
    /// save panel to open.
    /// </summary>
    public MetaManagerState state;

    public enum BuildValidateState
    {
        unknown,
        failed,
        success
    }
    public static BuildValidateState allowPlay;
    /// <summary>
    /// Time.time after which Update next tries to autosave, so the first try comes 60 seconds after
    /// startup.
    /// </summary>
    float nextSave = 60;
    /// <summary>
    /// The timer is first pushed out by only 10 seconds, so a refused or failing safety check is
    /// retried soon. Only after the save manager reports that saving is safe does it move to 180
    /// seconds (600 on Switch) and save. Example: a refusal at Time.time 70 retries at 80, while a
    /// save at 70 schedules the next try for 250.
    /// </summary>
    public void Update()
    {
        if (ServiceSingleton<GameManager>.instance == null)
        {
            return;
        }
        if (!(Time.time > nextSave))
        {
            return;
        }
        nextSave = Time.time + 10;
        // An exception from the safety check is logged and treated as not safe, which keeps the
        // 10-second retry in place.
        try
        {
            if (!OobSave.NewSaveManager.SafeToSave_ViaAutoSave())
            {
                return;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return;
        }
        nextSave = Time.time + 180;
        if(DeveloperSettings.Get().buildType == DeveloperSettings.BuildType.Switch)
        {
            nextSave = Time.time + 600; //NS has special low storage restrictions, so lets not save as often.
        }
        ManagerSingleton<UIManager>.I().GetPanel<UI_BetterLittleAlert>().Go("Saving...", 25f, "", 2, 0f, AudioLibrary.Get().genericAlert2, false);
        ManagerSingleton<OobSave.NewSaveManager>.I().SaveGame();
    }

    public string gameName; // This doubles as the name of the save data folder

    public long saveFileDate;

    public SceneTag lastKnownScene;
    public Vector3 lastKnownPosition;
    public Quaternion lastKnownRotation;
    public int saveIndex;
    public StartingScenario currentScenario;

    public string versionSavedOn;
    public int[] versionSavedOn_asArr;

    /// <summary>
    /// Wraps the growing saveIndex into the per-slot save count from the service manager. For
    /// example, index 7 with 3 saves per slot gives 1. A count of zero makes the modulo throw.
    /// </summary>
    public int saveIndex_capped { get { return saveIndex % ServiceLocator.GetService<ServiceManager>().GetNumberOfSavesPerSlot(); } }

    public static LocalizedGroup.Language lang { get { return LocalizedLibrary.getLang; } }

    /// <summary>
    /// Member names must match the level names in the project's QualitySettings exactly, because
    /// the conversions below go through their string forms.
    /// </summary>
    public enum Quality
    {
        na,
        pc_fastest,
        pc_fast,
        pc_simple,
        pc_good,
        pc_beautiful,
        pc_fantastic,
        nintendoSwitch,
        xboxBasic
    }

    /// <summary>
    /// Reads the name of the active quality level and maps it to a member; a name with no matching
    /// member gives na.
    /// </summary>
    public static Quality GetCurrentQuality()
    {
        int currentLevel = QualitySettings.GetQualityLevel();
        return QualityNameToQuality(QualitySettings.names[currentLevel]);
    }

    /// <summary>
    /// Enum.TryParse is called without ignoreCase, so the match is case-sensitive and must be
    /// exact.
    /// </summary>
    public static Quality QualityNameToQuality(string name)
    {
        Quality quality = Quality.na;
        if (Enum.TryParse(name, out quality))
        {
            return quality;
        }
        return Quality.na;
    }

    /// <summary>
    /// Does a linear search of QualitySettings.names for the member's exact name. It returns that
    /// index, or -1 when the project has no level with that name, and Load passes the value on
    /// unchanged.
    /// </summary>
    public static int GetIndexOfQualitySetting(Quality qual)
    {
        for (int i = 0; i < QualitySettings.names.Length; i++)
        {
            if (QualitySettings.names[i] == qual.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Hooks KillAudio into the quit request so that every playing source stops before the app
    /// closes. Because AddComponent runs Awake at once, an instance made by I() has the hook before
    /// SingletonBehaviour runs.
    /// </summary>
    private void Awake()
    {
        Application.wantsToQuit += KillAudio;
        developerSettings = DeveloperSettings.Get();
    }

    /// <summary>
    /// Both paths return true, so quitting is never blocked, even when stopping a source throws.
    /// </summary>
    static bool KillAudio()
    {
        try
        {
            foreach (var v in GameObject.FindObjectsOfType<AudioSource>())
                v.Stop();

            return true;
        }
        catch
        {
            return true;
        }
    }

    /// <summary>
    /// Each flag is sticky. A flag that is already true is never reset here, so a save that was
    /// ever marked early access stays marked. A flag that is false takes the current build's
    /// answer.
    /// </summary>
    internal static void MarkEarlyAcessOrExperimental(MetaManager metaManager, DeveloperSettings ds)
    {
        if(!metaManager.everEarlyAccess_ifKnown)
        {
            metaManager.everEarlyAccess_ifKnown = ds.IsEarlyAccess();
        }
        if(!metaManager.everExperimental_ifKnown)
        {
            metaManager.everExperimental_ifKnown = ds.Experimental();
        }
        if (!metaManager.everFullRelease_ifKnown)
        {
            metaManager.everFullRelease_ifKnown = ds.IsFullRelease();
        }
    }

    /// <summary>
    /// PlayerPrefs key under which UserPreferences is stored as a single JSON string. If nothing is
    /// stored under this key, UserPrefs falls back to the defaults from Init.
    /// </summary>
    public const string playerPrefsName = "ooblets_prefs2";

    /// <summary>
    /// Consoles and the debug force flag always report controller. Otherwise the stored int is cast
    /// back to the enum, so saved values depend on the enum keeping its member order.
    /// </summary>
    public DeveloperSettings.ControlScheme ControlScheme()
    {
        if (UI_DebugBox.quickForceNinUI)
            return DeveloperSettings.ControlScheme.controller;
        if (BuildProperties.console)
            return DeveloperSettings.ControlScheme.controller;

        return (DeveloperSettings.ControlScheme)UserPrefs().controlMode;
    }
    public void ErrorHappened(LogType type, string msg)
    {
     
    }

    public delegate void ControlSwitchDelegate();
    /// <summary>
    /// Raised by SetControlSchemeTo, SetControllerIdTo, RefreshRemappedIcons and
    /// WaitForControllerChange; the ?. and null checks allow it to have no subscribers.
    /// </summary>
    public event ControlSwitchDelegate controlSwitchDelegate;
    /// <summary>
    /// These three flags are only ever switched on, by MarkEarlyAcessOrExperimental.
    /// </summary>
    public bool everExperimental_ifKnown;
    public bool everEarlyAccess_ifKnown;
    public bool everFullRelease_ifKnown;

    /// <summary>
    /// Serializable so JsonUtility can round-trip its public fields through PlayerPrefs. Only
    /// fields are stored, so engine state has to be re-applied from them by Load.
    /// </summary>
    [System.Serializable]
    public class UserPreferences
    {
 
        public int controlMode;
        /// <summary>
        /// -1 means no controller has been chosen yet; ControllerIndex and GetControllerId replace
        /// it with the first connected joystick's id.
        /// </summary>
        public int controllerId = -1;
        public bool ignoreOtherControllers;

        public float musicVolume;
        public float sfxVolume;

        /// <summary>
        /// -1 means not chosen, and CurrentResolution then picks a preset from the monitor's aspect
        /// ratio; any other value is a Resolution member stored as its int.
        /// </summary>
        public int resolution = -1;
        public bool windowed;
        public bool farmToggle = true;
        /// <summary>
        /// An index into QualitySettings.names, not a Quality value.
        /// </summary>
        public int qualityLevel;
        public int lang = 0;

        public int enlargedUIMode = 0; //0 = defer to switch specs, -1 = off, 1 = On
        public int lightningToggled = 0; //0 = defer to switch specs, -1 = off, 1 = On

        public bool maskMode = false;
        public int zoomMode = 0; //0 = default, 1 = went up in mode, -1 went down in mode

        public bool MaskMode()
        {
            return false;
        }

        public string ToJson()
        {
            return JsonUtility.ToJson(this);
        }
        /// <summary>
        /// Overwrites the whole stored JSON, so all fields changed since the last Save are written
        /// together.
        /// </summary>
        public void Save()
        {
            PlayerPrefs.SetString(playerPrefsName, ToJson());
        }
        /// <summary>
        /// Sets both the fullScreen flag and the mode; non-windowed maps to borderless
        /// FullScreenWindow, not exclusive fullscreen.
        /// </summary>
        public void ApplyWindowed()
        {
            Screen.fullScreen = !windowed;
            Screen.fullScreenMode = windowed ? FullScreenMode.Windowed : FullScreenMode.FullScreenWindow;
        }
        /// <summary>
        /// Every active behaviour that implements IQualityObject is told to refresh before the
        /// engine level changes. Each refresh's exceptions are swallowed separately, so one failure
        /// does not stop the rest.
        /// </summary>
        public void ApplyQualityLevel()
        {
            var behaviours = GameObject.FindObjectsOfType<MonoBehaviour>();
            foreach(var v in behaviours)
            {
                try
                {
                    var iqo = v as IQualityObject;
                    if (iqo == null)
                        continue;
                    iqo.RefreshQualitySettings();
                }
                catch
                {
                    //ignored
                }
            }
            QualitySettings.SetQualityLevel(qualityLevel);
        }
        public void ApplyMaskMode()
        {
        }
        /// <summary>
        /// Clamps both volumes to 0..1 in place, so overshoot from the Increase methods is stored
        /// clamped. The values then pass through LogScaledVol to the mixer's exposed parameters.
        /// Example: musicVolume 0.9 plus 0.2 is stored and sent as 1.0.
        /// </summary>
        public void ApplyVolume()
        {
            musicVolume = Mathf.Clamp(musicVolume, 0, 1);
            ServiceSingleton<AudioManager>.I().audioMixer.SetFloat("userMusicVolume", AudioManager.LogScaledVol(musicVolume));
            sfxVolume = Mathf.Clamp(sfxVolume, 0, 1);
            ServiceSingleton<AudioManager>.I().audioMixer.SetFloat("userSFXVolume", AudioManager.LogScaledVol(sfxVolume));
           
        }

        /// <summary>
        /// Index 0 of the array from ResolutionToVector is the width and index 1 is the height.
        /// </summary>
        internal float CurrentWidth()
        {
            return ResolutionToVector(CurrentResolution())[0];
        }

        internal float CurrentHeight()
        {
            return ResolutionToVector(CurrentResolution())[1];
        }

        /// <summary>
        /// With no saved choice, compares the monitor's height-to-width ratio with 1200/1920
        /// (0.625). A 1920x1200 or 2560x1600 monitor gives _1920x1200, and anything else gives
        /// _1920x1080.
        /// </summary>
        private Resolution CurrentResolution()
        {
            if (resolution == -1)
            {
                if (Mathf.Approximately((float)Screen.currentResolution.height / Screen.currentResolution.width, 1200f / 1920f))
                    return Resolution._1920x1200;
                else
                    return Resolution._1920x1080;
            }
            return (Resolution)resolution;
        }

        public void ApplyResolution()
        {
            ApplyResolutionTo(CurrentResolution());
        }

        /// <summary>
        /// Keeps the current fullscreen mode, which is why Load calls ApplyWindowed before
        /// ApplyResolution.
        /// </summary>
        public static void ApplyResolutionTo(Resolution r)
        {
            var vec = ResolutionToVector(r);
            Screen.SetResolution(vec[0], vec[1], Screen.fullScreenMode);
        }
        /// <summary>
        /// Parses the member's own name: _2560x1440 becomes "2560x1440", which is split on x into
        /// 2560 and 1440. A value above the last member's number (7, _1920x1200) falls back to
        /// 1024x576.
        /// </summary>
        public static int[] ResolutionToVector(Resolution r)
        {
            if((int)r > (int)System.Enum.GetValues(typeof(Resolution)).Cast<Resolution>().Last())
            {
                return ResolutionToVector(Resolution._1024x576);
            }
            string replacedStr = r.ToString().Replace("_", "");
            int x = int.Parse(replacedStr.Split('x')[0]);
            int y = int.Parse(replacedStr.Split('x')[1]);
            return new int[] { x,y};
        }
        /// <summary>
        /// A fixed list sorted by pixel count, from 1024x576 up to 3840x2160, that does not depend
        /// on enum order; reverse gives the largest first. A count mismatch with the enum is only
        /// logged.
        /// </summary>
        public static Resolution[] GetAllResolutions_SortedBySize(bool reverse)
        {
            Resolution[] resolutions = new Resolution[] { Resolution._1024x576, Resolution._1280x720, Resolution._1600x900, Resolution._1920x1080, Resolution._1920x1200, Resolution._2560x1440, Resolution._2560x1600, Resolution._3840x2160 };
            if(resolutions.Length != Enum.GetNames(typeof(Resolution)).Length)
            {
                Debug.LogError("supported resolution mismatch");
            }
            if (reverse) 
            {
                Array.Reverse(resolutions);
            }
            return resolutions;
        }

        /// <summary>
        /// Xbox builds force controller mode, and other builds call DetectController. Volume is
        /// always applied. When the service manager allows graphics changes, windowed mode,
        /// resolution and quality are applied in that order. Otherwise Switch and Xbox Series
        /// builds overwrite qualityLevel with their named level before applying, and other locked
        /// builds keep the stored level.
        /// </summary>
        public void Load()
        {
            DeveloperSettings.BuildType bt = DeveloperSettings.Get().buildType;
            if (bt == DeveloperSettings.BuildType.xboxOne || bt == DeveloperSettings.BuildType.xboxSeries)
            {
                controlMode = (int)DeveloperSettings.ControlScheme.controller;
            }
            else
            {
                DetectController();
            }
            ApplyVolume();
            if (ServiceLocator.GetService<ServiceManager>().CanChangeGraphicsSettings())
            {
                ApplyWindowed();
                ApplyResolution();
                ApplyQualityLevel();
            }
            else
            {
                if (bt == DeveloperSettings.BuildType.Switch)
                {
                    // Becomes -1 if the project defines no level with this name.
                    qualityLevel = MetaManager.GetIndexOfQualitySetting(Quality.nintendoSwitch);
                }
                else if (bt == DeveloperSettings.BuildType.xboxSeriesKIT || bt == DeveloperSettings.BuildType.xboxSeries)
                {
                    qualityLevel = MetaManager.GetIndexOfQualitySetting(Quality.pc_beautiful);
                }
                ApplyQualityLevel();
                QualitySettings.SetQualityLevel(qualityLevel);
            }
        }
        
        public void DetectController()
        {
        }

        /// <summary>
        /// First-run defaults, used by UserPrefs when nothing is stored: full volume, fullscreen,
        /// the engine's current quality index, and controller on Xbox or keyboard and mouse
        /// elsewhere. Fields not set here keep their initializer values. It returns itself so the
        /// call can follow new.
        /// </summary>
        public UserPreferences Init()
        {
            controllerId = -1; 
            musicVolume = 1;
            sfxVolume = musicVolume;
            windowed = false;
            farmToggle = true;
            qualityLevel = QualitySettings.GetQualityLevel();
            DeveloperSettings.BuildType bt = DeveloperSettings.Get().buildType;
            if(bt == DeveloperSettings.BuildType.xboxOne || bt == DeveloperSettings.BuildType.xboxSeries)
            {
                controlMode = (int)DeveloperSettings.ControlScheme.controller;
            }
            else
            {
                controlMode = (int)DeveloperSettings.ControlScheme.keyboardAndMouse;
            }
           
            return this;
        }

        /// <summary>
        /// Three states: -1 is off and 1 is on. 0 follows the platform, which turns it on only for
        /// Switch. Any other value counts as off.
        /// </summary>
        internal bool EnlargedUIToggled()
        {
            switch (enlargedUIMode)
            {
                case -1:
                    return false;
                case 1:
                    return true;
                case 0:
                    return DeveloperSettings.Get().buildType == DeveloperSettings.BuildType.Switch;
                default:
                    return false;

            }
        }

        /// <summary>
        /// Same three states as EnlargedUIToggled, except that 0 means on for every build type but
        /// Switch.
        /// </summary>
        internal bool LightningToggled()
        {
            switch (lightningToggled)
            {
                case -1:
                    return false;
                case 1:
                    return true;
                case 0:
                    return DeveloperSettings.Get().buildType != DeveloperSettings.BuildType.Switch;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Declaration order is not size order. Preferences store these members as ints, so
        /// reordering them changes what saved values mean.
        /// </summary>
        public enum Resolution
        {
            _1920x1080,
            _1024x576,
            _1280x720,
            _3840x2160,
            _2560x1440,
            _1600x900,
            _2560x1600,
            _1920x1200,
        }
    }
    public UserPreferences userPrefs;
    /// <summary>
    /// Ignored during battle outside the editor. Otherwise it saves the scheme, flags the tooltip
    /// HUD, can show the scheme's name (looked up by the enum's int in
    /// UI_Remapping.controlSchemeNames) and then notifies listeners.
    /// </summary>
    public void SetControlSchemeTo(DeveloperSettings.ControlScheme sch, bool doAlert = false)
    {
        if(ServiceSingleton<GameManager>.I().currentState == GameManager.GameState.battle && !Application.isEditor)
        {
            return;
        }
        UserPrefs().controlMode = (int)sch;
        UserPrefs().Save();
        UI_TooltipHUD.interactableChangedRecently = true;
        if (doAlert)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_BetterLittleAlert>().Go("switching to " + UI_Remapping.controlSchemeNames[(int)sch]);
        }

        controlSwitchDelegate?.Invoke();
    }
    /// <summary>
    /// Turns the stored Rewired id into a position in the joystick list. If that id is not
    /// connected but joysticks exist, it adopts the first joystick's id and calls itself again,
    /// which then matches at index 0. With no joysticks it returns 0, and consoles always get 0.
    /// </summary>
    public int ControllerIndex()
    {
        if(BuildProperties.console)
        {
            return 0;
        }
        int controllerId = UserPrefs().controllerId;
        int resultIndex = -1;
        for(int i = 0; i < ReInput.controllers.Joysticks.Count; i++)
        {
          

            if ( ReInput.controllers.Joysticks[i].id == controllerId)
            {
                resultIndex = i;
                break;
            }
        }
        if(resultIndex == -1)
        {
            if(ReInput.controllers.Joysticks.Count > 0)
            {
                SetControllerIdTo(ReInput.controllers.Joysticks[0].id);
                return ControllerIndex();
            }
            else
            {
                return 0;
            }

        }
        return resultIndex;
    }

    /// <summary>
    /// Uses the same fallback as ControllerIndex but returns the Rewired id instead of the list
    /// position; it gives 0 on consoles or when no joystick is connected.
    /// </summary>
    public int GetControllerId()
    {
        if (BuildProperties.console)
        {
            return 0;
        }
        int controllerId = UserPrefs().controllerId;
        bool hasCorrespondingController = false;
        for (int i = 0; i < ReInput.controllers.Joysticks.Count; i++)
        {
            if (ReInput.controllers.Joysticks[i].id == controllerId)
            {
                hasCorrespondingController = true;
                break;
            }
        }
        if (!hasCorrespondingController)
        {
            if (ReInput.controllers.Joysticks.Count > 0)
            {
                SetControllerIdTo(ReInput.controllers.Joysticks[0].id);
                return UserPrefs().controllerId;
            }
            else
            {
                return 0;
            }

        }
        return UserPrefs().controllerId;
    }

    public void RefreshRemappedIcons()
    {
        controlSwitchDelegate?.Invoke();
    }
    /// <summary>
    /// Yields one frame before notifying, so listeners run after the current frame's changes are in
    /// place.
    /// </summary>
    IEnumerator WaitForControllerChange()
    {
        yield return null;
        controlSwitchDelegate?.Invoke();
    }
    public int ControllerId() { 
        return UserPrefs().controllerId;
    }
    /// <summary>
    /// Both controller lookups call this when the stored id is not connected, so merely reading the
    /// controller can save preferences and raise the event.
    /// </summary>
    public void SetControllerIdTo(int controllerId)
    {
        UserPrefs().controllerId = controllerId;
        UserPrefs().Save();
        if (controlSwitchDelegate != null)
        {
            controlSwitchDelegate();
        }
    }

    public bool IgnoringOtherControllers()
    {
        return UserPrefs().ignoreOtherControllers;
    }
    public void SetControllerIgnoreTo(bool toggle)
    {
        UserPrefs().ignoreOtherControllers = toggle;
        UserPrefs().Save();
    }

    /// <summary>
    /// Every preference accessor goes through this lazy loader. The first call parses the stored
    /// JSON, or builds defaults through Init when the key is missing or empty, and later calls
    /// return the cached object. It applies nothing to the engine; LoadUserSettings does that.
    /// </summary>
    public UserPreferences UserPrefs()
    {
        if(userPrefs == null)
        {
            string userPrefsFromPlayerKey = PlayerPrefs.GetString(playerPrefsName, "");
            if (userPrefsFromPlayerKey != "")
            {
                userPrefs = JsonUtility.FromJson<UserPreferences>(userPrefsFromPlayerKey);
            }
            else
            {
                userPrefs = new UserPreferences().Init();
            }
        }
        return userPrefs;
    }
    /// <summary>
    /// Like the setters below, it writes the field, applies it where the engine is affected, then
    /// persists every preference.
    /// </summary>
    public void SetResolutionTo(UserPreferences.Resolution r)
    {
        UserPrefs().resolution = (int)r;
        UserPrefs().ApplyResolution();
        UserPrefs().Save();
    }
    public void SetWindowedTo(bool toggle)
    {
        UserPrefs().windowed = toggle;
        UserPrefs().ApplyWindowed();
        UserPrefs().Save();
    }

    /// <summary>
    /// Stores an explicit 1 or -1, so after any call the platform default (0) no longer applies.
    /// </summary>
    public void SetBigUIModeTo(bool toggle)
    {
        UserPrefs().enlargedUIMode = toggle ? 1 : -1;
        UserPrefs().Save();

    }
    public void SetZoomModeTo(bool toggle)
    {
        UserPrefs().zoomMode = toggle ? 1 : -1;
    }

    public void SetLightningToggleTo(bool toggle)
    {
        UserPrefs().lightningToggled = toggle ? 1 : -1;
        UserPrefs().Save();

    }

    public void SetFarmToggleTo(bool toggle)
    {
        UserPrefs().farmToggle = toggle;
        UserPrefs().Save();
    }

    public void SetMaskModeTo(bool toggle)
    {
    }

    public void SetQualityLevelTo(int desiredGraphicsQuality)
    {
        UserPrefs().qualityLevel = desiredGraphicsQuality;
        UserPrefs().ApplyQualityLevel();
        UserPrefs().Save();
    }

    /// <summary>
    /// amt may be negative; ApplyVolume clamps the sum to 0..1 before it is saved.
    /// </summary>
    public void IncreaseMusicVolume(float amt)
    {
        UserPrefs().musicVolume += amt;
        UserPrefs().ApplyVolume();
        UserPrefs().Save();
    }
    public void SetMusicVolume(float amt)
    {
        UserPrefs().musicVolume = amt;
        UserPrefs().ApplyVolume();
        UserPrefs().Save();
    }

    public void IncreaseSFXVolume(float amt)
    {
        UserPrefs().sfxVolume += amt;
        UserPrefs().ApplyVolume();
        UserPrefs().Save();
    }
    public void SetSFXVolume(float amt)
    {
        UserPrefs().sfxVolume = amt;
        UserPrefs().ApplyVolume();
        UserPrefs().Save();
    }
    public enum MetaManagerState: int
    {
        none,
        createNewGame,
        loadSavedGame,
        game,
        disclaimer,
        splash
    }

    /// <summary>
    /// Warns and returns only when both the name and the tag keep their defaults; after that only
    /// the name is compared, and only "emptyscene" triggers further work.
    /// </summary>
    public void SceneLoaded(string s = "noneSpecified", SceneTag st = SceneTag.notApplicable)
    {
        if(st == SceneTag.notApplicable && s == "noneSpecified")
        {
            Debug.LogWarning("no scene was specified");
            return;
        }
        if (s == "emptyscene")
        {
            EmptySceneLoaded();
        }
    }

    public void LoadUserSettings()
    {
        UserPrefs().Load();
    }
    private DeveloperSettings developerSettings;

    void Awake_Auth()
    {

    }
    /// <summary>
    /// Fetches the new-game creator panel or fetches and initialises the multi-save loader,
    /// depending on state; other states do nothing.
    /// </summary>
    public void EmptySceneLoaded()
    {
        if (state == MetaManagerState.createNewGame)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_SaveFileCreator2>();
        }
        if (state == MetaManagerState.loadSavedGame)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_MultisaveLoadGame>().Init();
        }
    }

    /// <summary>
    /// Stops audio before asking the platform service to quit.
    /// </summary>
    public void QuitRoutine()
    {
        KillAudio();
        ServiceLocator.GetService<IPlatform>().Quit();
    }

    /// <summary>
    /// Does nothing on Xbox. It first scans every preset for one equal to the current window size
    /// and re-applies and saves each match through SetResolutionTo. If a preset matched and the
    /// window also fits the monitor, it stops there.
    /// </summary>
    public static void VerifyResolutionAppropriate(bool flip, bool displayMessage=false)
    {
        var bt = DeveloperSettings.Get().buildType;
        if (bt == DeveloperSettings.BuildType.xboxOne || bt == DeveloperSettings.BuildType.xboxSeries) 
        {
            return;
        }

        float absoluteHeight = Screen.currentResolution.height;
        float absoluteWidth = Screen.currentResolution.width;
        float currentWidth = Screen.width;
        float currentHeight = Screen.height;

        bool resolutionPresetFits = false;
        for (int i = 0; i < Enum.GetNames(typeof(UserPreferences.Resolution)).Length; i++)
        {
            var preset = (UserPreferences.Resolution)i;
            int[] coordinatesForPreset = MetaManager.UserPreferences.ResolutionToVector(preset);

            if(currentWidth == coordinatesForPreset[0] && currentHeight == coordinatesForPreset[1])
            {
                resolutionPresetFits = true;
                //no need to reconfigure resolution, it's still good.
                MetaManager.I().SetResolutionTo(preset);
                if(displayMessage)
                {
                    ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init("valid at " + preset.ToString());
                }
            }
        }

        bool needReconfigure = (currentWidth > absoluteWidth || currentHeight > absoluteHeight) ? true : false;
        if(resolutionPresetFits && !needReconfigure)
        {
            return;
        }
        // Walks the presets in the order set by flip (true means largest first) and applies the
        // first one whose width and height both fit the monitor. Example: a 2560x1440 window on a
        // 1920x1080 monitor with flip true rejects 3840x2160 through 1920x1200 and applies
        // 1920x1080.
        var validResolutions = UserPreferences.GetAllResolutions_SortedBySize(flip);
        if (!resolutionPresetFits || needReconfigure)
        {
            for (int i = 0; i < validResolutions.Length; i++)
            {
                Debug.Log("checked resolution " + i + "   " + validResolutions[i]);
                int x = MetaManager.UserPreferences.ResolutionToVector(validResolutions[i])[0];
                int y = MetaManager.UserPreferences.ResolutionToVector(validResolutions[i])[1];
                bool resolutionOptionFitsInAbsoluteResolution = (x > absoluteWidth || y > absoluteHeight) ? false : true;
                Debug.Log("fits: " + resolutionOptionFitsInAbsoluteResolution);
                if (resolutionOptionFitsInAbsoluteResolution)
                {
                    MetaManager.I().SetResolutionTo(validResolutions[i]);
                    if (displayMessage)
                    {
                        ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init("found a fit at" + validResolutions[i] + "   " + i);
                    }
                    return;
                }
            }
        }

        //0.5 fallback. If nothing else fits, at least make the game visible at lowest size.
        MetaManager.I().SetResolutionTo(UserPreferences.Resolution._1024x576);
        // Reached only when no preset fits inside the monitor.
        if (displayMessage)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init("no fits");
        }
    }

    public Color test;
    /// <summary>
    /// Returns the cached instance. On first use it creates a GameObject carrying the component and
    /// hands it to SingletonBehaviour.
    /// </summary>
    public static MetaManager I()
    {
      
        if (instance == null)
        {
            instance = new GameObject("MetaManager").AddComponent<MetaManager>();
            instance.SingletonBehaviour();
        }
        return instance;
    }
    /// <summary>
    /// Marks the object to survive scene loads, then counts every MetaManager in the loaded scenes.
    /// If this one is not the only one, its GameObject is destroyed at the end of the frame.
    /// </summary>
    void SingletonBehaviour()
    {
        DontDestroyOnLoad(this.gameObject);
        MetaManager[] objs = FindObjectsOfType<MetaManager>();
        if (objs.Length != 1)
        {
            Destroy(this.gameObject);
        }
    }
    public void EnterState(MetaManagerState s)
    {
        state = s;
    }

    [System.NonSerialized]
    public bool dontAllowSave;
    public bool gameLoading;
    public bool quitting;
    /// <summary>
    /// Records the save's corrected name (empty for null) before the save manager loads it. On
    /// success the loader closes, event chains are rebuilt, and a transition to lastKnownScene is
    /// read and set before state becomes game and the scene load starts. On failure an error tip
    /// shows, the screen fades back in and the loader panel is unblocked.
    /// </summary>
    public void LoadGameViaPath(OobSave.OobletsTOC.SaveGame sg)
    {
        this.gameName = (sg == null) ? "" : sg.GameNameCorrected();
        ManagerSingleton<OobSave.NewSaveManager>.I().LoadGame(sg, ()=>
            {
                ///~~~~~~~~~~~~success callback
                UI_MultisaveLoadGame.TryCloseImmediate();
                ServiceSingleton<GameManager>.I().CreateEventChains();
                SceneTag scene = I().lastKnownScene;
                ServiceSingleton<GameManager>.I().sceneTransition = new SceneTransition(scene, 0.4f, 0.4f, SceneTransition.TravelMode.fromSave);
                I().EnterState(MetaManager.MetaManagerState.game);
                ServiceSingleton<GameManager>.I().BeginLoadScene();
            }, () =>
            {
                ///~~~~~~~~~~~~error callback
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init("This file doesn't seem to exist");
                StartCoroutine(FadeInFadeOut.I().BeginFadeToNotBlack(0.5f, 0f, FadeInFadeOut.fademode.circle));
                if(UI_MultisaveLoadGame.instance != null)
                {
                    UI_MultisaveLoadGame.instance.UnblockInteractions();
                }
            });
    }
    [System.Serializable]
    private class JsonHelper
    {
        public bool ok;
        public string user;
    }
    /// <summary>
    /// Turns every separator, including the division slash, into *, takes the last segment, strips
    /// .sav and keeps the highest number that parses. Example: names ending 3.sav and 12.sav report
    /// originalPath plus "/12.sav"; if nothing parses, it reports an empty string. It rewrites the
    /// caller's array in place.
    /// </summary>
    void GetLatestSaveOnGetFilesComplete(string[] paths, string originalPath, System.Action<string> onGetLatestComplete)
    {
        int maxInt = -1;
        for (int i = 0; i < paths.Length; i++)
        {
            paths[i] = paths[i].Replace("∕", "*").Replace("\\", "*").Replace("/", "*");
            string[] fragments = paths[i].Split("*"[0]);
            if (int.TryParse(fragments[fragments.Length - 1].Replace(".sav", ""), out int saveNumber))
            {
                if (saveNumber > maxInt)
                    maxInt = saveNumber;
            }
        }
        if (maxInt == -1)
        {
            onGetLatestComplete(string.Empty);
            return;
        }
        onGetLatestComplete(originalPath + "/***.sav".Replace("***", maxInt.ToString()));
    }
    /// <summary>
    /// TimeSpan.Hours drops whole days, so 90061 seconds (one day plus 1h 1m 1s) prints as
    /// 01h:01m:01s.
    /// </summary>
    string PrettyTime(int seconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(seconds);
        return string.Format("{0:D2}h:{1:D2}m:{2:D2}s",
            t.Hours,
            t.Minutes,
            t.Seconds);
    }
    /// <summary>
    /// Directory deletion is asynchronous, while the table of contents is reset and written
    /// straight away, so the written table can be empty while folders still exist.
    /// </summary>
    public static void ClearSaveData()
    {
        GetExistingSaves((paths)=>{

            foreach (var a in paths)
            {
                ServiceLocator.GetService<ServiceManager>().DeleteDirectoryAsync(a, (result)=> { });
            }
        });
        OobletsTOCHolder.I().New();
        OobSave.NewSaveManager.WriteFile_TOC(null);

    }
    /// <summary>
    /// Builds the folder name from the weekday name, the day of the month and the current tick
    /// count; on consoles the date part is empty, which gives "gm__" followed by the ticks. It
    /// resets saveIndex to 0.
    /// </summary>
    public void CreateNewSaveFile()
    {
        string date = BuildProperties.console ? "" : (System.DateTime.Now.DayOfWeek.ToString() + System.DateTime.Now.Day.ToString());
        gameName = $"gm_{date}_{System.DateTime.Now.Ticks.ToString()}";

        saveIndex = 0;
    }

    /// <summary>
    /// Lists the folders under SaveData through the service manager and passes doTruncate through
    /// unchanged.
    /// </summary>
    public static void GetExistingSaves(System.Action<string[]> onGetSavesComplete, bool doTruncate = true)
    {
        ServiceLocator.GetService<ServiceManager>().GetDirectories("SaveData", (paths)=> {
            onGetSavesComplete(paths);
        }, doTruncate);
    }

    public int savedIndex { get; set; }
    public bool isSaved { get; set; }

    public bool isImportantInstance => true;
    /// <summary>
    /// Stamps UTC ticks and copies the player's transform and current scene into fields before
    /// handing this object to MetaManager_Save, so the snapshot always comes first. It needs
    /// Player.instance to exist.
    /// </summary>
    public void Save(OobSave.NewSaveManager saveManager)
    {
        //marking major save events
        saveFileDate = System.DateTime.UtcNow.Ticks;
        lastKnownPosition = Player.instance.transform.position;
        lastKnownRotation = Player.instance.transform.rotation;
        lastKnownScene = ServiceSingleton<GameManager>.I().WhatSceneAreWeIn();

        (new OobSave.MetaManager_Save()).Save(saveManager, this);
    }
}
