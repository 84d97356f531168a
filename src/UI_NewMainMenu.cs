/*
 * Drives the main menu: shows the load button only when saves can be listed for the current user,
 * hides quit where the platform cannot quit, and in debug builds lists scenario buttons. It starts
 * games three ways: loading an existing save, launching a starting scenario, or loading a baked
 * save file from the debug list. User swaps reported by the platform rerun the button refresh; the
 * subscription lives only while the menu is enabled.
 */
using SoldeNix;
using SoldeNix.PlatformServices;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_NewMainMenu : UI_Panel, IRecordInstance
{
    public GameObject loadGameBtn;
    public GameObject loadGameBtnBacking;
    public GameObject quitBtn;
    public ListBehaviourHandler debugScenarioButtons;

    public static UI_NewMainMenu instance;
    public void RecordInstance() => instance = this;

    /// <summary>
    /// Text on this panel is drawn at 1.25 times the normal font size.
    /// </summary>
    public override float fontSizeScale => 1.25f;

    DeveloperSettings developerSettings;

    void OnEnable()
    {
        UI_PlatformUserInfo.UserSwapEvent += OnUserChanged;
    }
    void OnDisable()
    {
        UI_PlatformUserInfo.UserSwapEvent -= OnUserChanged;
    }
    void Awake()
    {
        developerSettings = DeveloperSettings.Get();
    }
    void Start()
    {
        RefreshMainMenuButtons();
    }

    void OnUserChanged(IUser user)
    {
        RefreshMainMenuButtons();
    }
    public void RefreshMainMenuButtons()
    {
        // If in a user supporting platform, must have a user set to see saves
        if (ServiceLocator.GetService<ServiceManager>().GetCurrentUser() != null
            || !ServiceLocator.GetService<IPlatform>().SupportsUsers)
        {
            string[] dirs = OobSave.OobletsTOC.Get().GetAllDirectories();
            SetupMenuOnGetExistingSavesComplete(dirs);
        }
        else
        {
            // clear
            SetupMenuOnGetExistingSavesComplete(new string[0]);
        }
    }
    /// <summary>
    /// With at least one save directory the load button is shown and given input focus; with none
    /// it is hidden.
    /// </summary>
    void SetupMenuOnGetExistingSavesComplete(string[] directories)
    {
        if (directories.Length == 0)
        {
            this.loadGameBtn.SetActive(false);
        }
        else
        {
            this.loadGameBtn.SetActive(true);
            ManagerSingleton<InputController>.I().SelectThis(this.loadGameBtn);
        }
        if (DeveloperSettings.DebugBuild())
        {
            DrawDebugScenarioButtons();
        }
        if (!ServiceLocator.GetService<IPlatform>().SupportsQuit)
        {
            quitBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Reset runs before the render callback is added and the list refilled, with one button per
    /// debug scenario entry.
    /// </summary>
    public void DrawDebugScenarioButtons()
    {
        this.debugScenarioButtons.Reset();
        debugScenarioButtons.renderDelegate += DrawScenarioBtn;
        debugScenarioButtons.FillList(DataLibrary.Get().debugScenarios.Length);
    }
    public void OpenSettings() { ManagerSingleton<UIManager>.I().GetPanel<UI_Settings>(null).Init(true); }
    /// <summary>
    /// Debug scenario entries are either a TextAsset, shown as a baked save file under its asset
    /// name, or a StartingScenario, shown with its visual name and description.
    /// </summary>
    public void DrawScenarioBtn(int index, Transform root)
    {
        var stt = root.GetComponentInChildren<ToolTippableUI>();

        var objType = DataLibrary.Get().debugScenarios[index].GetType();
        if (objType.ToString().Equals(typeof(TextAsset).ToString()))
        {
            stt.tooltipMessage = "baked save file";

            SetText("text", root, ((TextAsset)DataLibrary.Get().debugScenarios[index]).name);
        }
        else
        {
            stt.tooltipMessage = ((StartingScenario)DataLibrary.Get().debugScenarios[index]).description;

            SetText("text", root, ((StartingScenario)DataLibrary.Get().debugScenarios[index]).visualName);
        }


        // Colors are looked up by the same index, so debugScenarioColors needs at least as many
        // entries as debugScenarios.
        root.GetComponentInChildren<TMPro.TMP_Text>().color = DataLibrary.Get().debugScenarioColors[index];
    }
    public void QuitToDesktop() => MetaManager.I().QuitRoutine();
    /// <summary>
    /// Picks the largest whole unit that is at least 1. For 30 minutes: "30 minutes ago". For 90
    /// minutes: hours is 1, days 0, giving "1 hour ago". For 50 hours: days is 2, giving "2 days
    /// ago".
    /// </summary>
    public static string GetTimeSpan(TimeSpan ts)
    {
        int hours = (int)Math.Floor(ts.TotalHours);
        int minutes = (int)Math.Floor(ts.TotalMinutes);
        int days = (int)Math.Floor(ts.TotalDays);
        if (hours < 1)
        {
            return minutes + (minutes == 1 ? " minute ago" : " minutes ago");
        }
        if (days < 1)
        {
            return hours + (hours == 1 ? " hour ago" : " hours ago");
        }
        return days + (days == 1 ? " day ago" : " days ago");
    }
    public void LaunchViaScenarioButton(GameObject btn)
    {
        // The clicked button's position in the list gives the index into debugScenarios, matching
        // the order DrawScenarioBtn rendered them in.
        var thingObj = DataLibrary.Get().debugScenarios[debugScenarioButtons.uiList.GetIndex(btn)];
        var script = thingObj as StartingScenario;
        var textAsset = thingObj as TextAsset;
        // Unity's object-to-bool conversion is false when the cast failed, so any entry that is
        // not a StartingScenario is treated as a baked save.
        bool scriptObj = script;

        if (scriptObj)
        {
            LaunchViaScenario_MM(script);
        }
        else
        {
            // The baked save is stored for the save manager, then the table of contents is loaded
            // if needed before the game load starts.
            OobSave.NewSaveManager.debugLoadingBakedSaveFile = textAsset;
            OobSave.OobletsTOC.LoadIfNull(() => MetaManager.I().LoadGameViaPath(null));
        }
    }
    public void LaunchViaScenario_MM(StartingScenario ss)
    {
        // Input is blocked first so the menu cannot be used again while the scene starts loading.
        BlockInteractions(true);
        if (!GameManager.BuildIsAuth()) { return; }
        LaunchViaScenario(ss);
        base.BeginClose();
    }
    /// <summary>
    /// Sets the current scenario and day -1, then picks a transition by init type. Only the full
    /// tutorial type uses the walk mode and initializes the scenario; the two normal types share
    /// the same path into the create-new-game state. Any other init type starts no scene load.
    /// </summary>
    public static void LaunchViaScenario(StartingScenario ss)
    {
        if (!GameManager.BuildIsAuth()) { return; }
        MetaManager.I().currentScenario = ss;
        GameManager.I().day = -1;
        SceneTag sceneTag = ss.defaultScene;

        if (ss.gameInitType == StartingScenario.GameInitType.fullTutorialIntroScene)
        {
            GameManager.I().sceneTransition = new SceneTransition(sceneTag, 0.4f, 0.4f, SceneTransition.TravelMode.walk);
            GameManager.I().sceneTransition.customEntrance = "null";
            StartingScenario.Get().Initialize();
            GameManager.I().BeginLoadScene();
        }

        if (ss.gameInitType == StartingScenario.GameInitType.quickstart_normal)
        {
            GameManager.I().sceneTransition = new SceneTransition(sceneTag, 0.4f, 0.4f, SceneTransition.TravelMode.simplestWalk);
            GameManager.I().sceneTransition.enterNormalMode = false;
            MetaManager.I().EnterState(MetaManager.MetaManagerState.createNewGame);
            GameManager.I().BeginLoadScene();
        }
        if (ss.gameInitType == StartingScenario.GameInitType.normal)
        {
            GameManager.I().sceneTransition = new SceneTransition(sceneTag, 0.4f, 0.4f, SceneTransition.TravelMode.simplestWalk);
            GameManager.I().sceneTransition.enterNormalMode = false;
            MetaManager.I().EnterState(MetaManager.MetaManagerState.createNewGame);
            GameManager.I().BeginLoadScene();
        }
    }

    /// <summary>
    /// Loads an empty scene while the meta manager is in the load-saved-game state.
    /// </summary>
    public void LoadSaveGame()
    {
        if (!GameManager.BuildIsAuth()) { return; }
        GameManager.I().sceneTransition = new SceneTransition("emptyscene", 0.4f, 0.4f);
        MetaManager.I().EnterState(MetaManager.MetaManagerState.loadSavedGame);
        GameManager.I().BeginLoadScene();
    }
    /// <summary>
    /// Only the name "cola" maps to a scenario; any other name shows an error and launches nothing.
    /// </summary>
    public void VerifyUserSelectionAndLaunchScenario(string scenarioName)
    {
        StartingScenario startingScenario = null;
        if (scenarioName == "cola") { startingScenario = DataLibrary.Get().cola; }
        else
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init("no handler for scenario name");
            return;
        }
        // Once the save cap is reached, the error shows the number of save slots in place of [n],
        // inside highlight markup.
        if (!OobSave.OobletsTOC.ReachedGameCap())
        {
            LaunchViaScenario_MM(startingScenario);
        }
        else
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init_CenterOfScreen(
                GraphicsLibrary.Highlight("You have already made [hl][n][/hl] games".Replace("[n]", ServiceLocator.GetService<ServiceManager>().GetNumberOfSaveSlots().ToString())));
        }
    }
    public void VerifyUserSelectionAndLoadSaveGame()
    {
        LoadSaveGame();
        base.BeginClose();
    }
}
