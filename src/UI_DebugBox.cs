/*
 * Debug menu panel that lists text commands in a ListBehaviourHandler and acts on the chosen one
 * by its exact string. Init builds the main command list. The three-argument Init resets the list,
 * replaces commands, wires the render, colouring and submit callbacks, and fills one row per
 * command. Some commands switch to a sub-menu the same way: scenes, quality levels, ooblet species
 * followed by rarity, or item search results. Each sub-menu's submit handler reads commands at the
 * index its row was rendered with. Cancel closes the panel unless a newer modal is on top.
 */
using System;
using System.Collections.Generic;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_DebugBox : UI_Panel, IRecordInstance
{
    public static UI_DebugBox instance;
    public ListBehaviourHandler lbh;
    private List<string> commands;
    /// <summary>
    /// Only ever set to true here, by the "short debug cheat" command.
    /// </summary>
    public static bool shortDebugCheat = false;

    public void RecordInstance()
    {
        instance = this;
    }

    private void Awake()
    {
        ManagerSingleton<UIManager>.I().GetPanel<UI_GenericModal>(null, 3);
    }

    /// <summary>
    /// Closing this panel also closes the generic modal if one exists.
    /// </summary>
    public override void OnPanelIsClosing()
    {
        UI_GenericModal.CloseIfInstanced();
    }

    /// <summary>
    /// The strings double as both labels and dispatch keys, so each must match a case in
    /// Submit_MainMode exactly. "clear console" is offered only in debug builds.
    /// </summary>
    public void Init()
    {
        commands = new List<string>();
        commands.Add("scenes");
        commands.Add("show debug scenario buttons");
        commands.Add("add item");
        commands.Add("add ooblet");
        commands.Add("randomOoblet");
        commands.Add("port forward");
        commands.Add("badgetown");
        commands.Add("force nin buttons");
        commands.Add("1000 gummies");
        commands.Add("level up player");
        commands.Add("rain plops");
        commands.Add("planklets");
        commands.Add("short debug cheat");
        commands.Add("toggle fps");
        commands.Add("set quality level");
        commands.Add("loc - toggle");
        commands.Add("loc - fr");
        commands.Add("loc - es");
        commands.Add("loc - de");
        commands.Add("fill farm");
        if (DeveloperSettings.DebugBuild())
            commands.Add("clear console");
        commands.Add("toggle battle particles");
        Init(commands, new ListBehaviourHandler.ItemDelegate(Render_Generic), new ListBehaviourHandler.ItemDelegate(Submit_MainMode));
    }

    public void Init(List<string> cmds, ListBehaviourHandler.ItemDelegate renderAction, ListBehaviourHandler.ItemDelegate submitAction)
    {
        lbh.Reset();
        // Replacing commands here keeps the render and submit handlers indexing the same list the
        // rows were built from.
        commands = cmds;
        lbh.renderDelegate += renderAction;
        lbh.renderDelegate += ColorItem;
        lbh.submitDelegate += submitAction;
        lbh.FillList(commands.Count);
    }

    public Color[] btnColors;

    /// <summary>
    /// Cycles through btnColors by row; with four colours, row 5 gets btnColors[1]. An empty array
    /// would make the modulo throw.
    /// </summary>
    private void ColorItem(int index, Transform root)
    {
        root.GetComponentInChildren<Button>().GetComponent<Image>().color = btnColors[index % btnColors.Length];
    }

    /// <summary>
    /// Casts 0 to N-1 to SceneTag, so this relies on the enum values being contiguous from zero.
    /// Legacy scenes are left out.
    /// </summary>
    public void InitScenes()
    {
        commands = new List<string>();
        for (int i = 0; i < Enum.GetNames(typeof(SceneTag)).Length; i++)
        {
            SceneTag scene = (SceneTag)i;
            if (!SceneDataLibrary.IsLegacyScene(scene))
                commands.Add(scene.ToString());
        }
        Init(commands, new ListBehaviourHandler.ItemDelegate(Render_Generic), new ListBehaviourHandler.ItemDelegate(SubmitScene));
    }

    public void Init_QualityLevel()
    {
        commands = new List<string>();
        for (int i = 0; i < QualitySettings.names.Length; i++)
        {
            commands.Add(QualitySettings.names[i]);
        }
        Init(commands, new ListBehaviourHandler.ItemDelegate(Render_Generic), new ListBehaviourHandler.ItemDelegate(SubmitQuality));
    }

    /// <summary>
    /// Stores species names via ToString so SubmitOoblet can parse them back with Enum.Parse.
    /// </summary>
    public void Init_Ooblets()
    {
        commands = new List<string>();
        for (int i = 0; i < OobletLibrary.Get().AppropriateOoblets().Count; i++)
        {
            commands.Add(OobletLibrary.Get().AppropriateOoblets()[i].ToString());
        }
        Init(commands, new ListBehaviourHandler.ItemDelegate(Render_Generic), new ListBehaviourHandler.ItemDelegate(SubmitOoblet));
    }

    /// <summary>
    /// Rarity names are built the same way as scenes, casting 0 to N-1, and are parsed back in
    /// SubmitOobletRarity.
    /// </summary>
    public void Init_OobletVariation()
    {
        commands = new List<string>();
        for (int i = 0; i < Enum.GetNames(typeof(OobletSpeciesData.SpeciesVariation.Rarity)).Length; i++)
        {
            OobletSpeciesData.SpeciesVariation.Rarity rarity = (OobletSpeciesData.SpeciesVariation.Rarity)i;
            commands.Add(rarity.ToString());
        }
        Init(commands, new ListBehaviourHandler.ItemDelegate(Render_Generic), new ListBehaviourHandler.ItemDelegate(SubmitOobletRarity));
    }

    private void Render_Generic(int index, Transform root)
    {
        string myCommand = commands[index];
        root.Find("btn/text").GetComponent<TMP_Text>().text = myCommand;
    }

    /// <summary>
    /// In item-search mode, commands holds item UUIDs, and the shown text is looked up from each
    /// UUID.
    /// </summary>
    private void Render_Item(int index, Transform root)
    {
        string myCommand = commands[index];
        root.Find("btn/text").GetComponent<TMP_Text>().text = FullItemLibrary.Get().GetItemByUUID(myCommand).DisplayName();
    }

    /// <summary>
    /// Unknown strings fall to the default error tip. Sub-menu commands keep the panel open and
    /// swap the list contents.
    /// </summary>
    private void Submit_MainMode(int index, Transform root)
    {
        string myCommand = commands[index];
        
        switch (myCommand)
        {
            case "randomOoblet":
                ManagerSingleton<OobletManager>.I().RandomFollowBaby(false, OobletSpecies.chickadingding, OobletSpeciesData.SpeciesVariation.Rarity.common, 1);
                break;
            case "force nin buttons":
                quickForceNinUI = !quickForceNinUI;
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(quickForceNinUI.ToString(), -1, false, true, true);
                break;
            case "1000 gummies":
                ManagerSingleton<InventoryManager>.I().money += 1000;
                break;
            case "level up player":
                ManagerSingleton<InventoryManager>.I().playerLevel++;
                break;
            case "rain plops":
                // Both item commands grant 10 of a fixed item identified by UUID.
                InventoryManager.PlayerInventoryGetItem(FullItemLibrary.Get().GetItemByUUID("f923306c9c74bf44bb303b3a5029e1a7"), true, 0, 10);
                break;
            case "planklets":
                InventoryManager.PlayerInventoryGetItem(FullItemLibrary.Get().GetItemByUUID("b43e0fcb64ae6d84caca39c9d102b6da"), true, 0, 10);
                break;
            case "show debug scenario buttons":
                // Any exception, such as when no main-menu instance exists, is turned into an
                // error tip instead of propagating.
                try
                {
                    UI_NewMainMenu.instance.DrawDebugScenarioButtons();
                }
                catch
                {
                    ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init("can't do that right now...", -1, false, true, true);
                }
                break;
            case "toggle battle particles":
                BattleParticles.ParticleHelper.particles_optimiz = !BattleParticles.ParticleHelper.particles_optimiz;
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(BattleParticles.ParticleHelper.particles_optimiz.ToString(), -1, false, true, true);
                break;
            case "clear console":
                UnityEngine.Debug.ClearDeveloperConsole();
                break;
            case "scenes":
                lbh.Reset();
                InitScenes();
                break;
            case "set quality level":
                lbh.Reset();
                Init_QualityLevel();
                break;
            case "short debug cheat":
                shortDebugCheat = true;
                break;
            case "toggle fps":
                try
                {
                    UI_Version.showFPS = !UI_Version.showFPS;
                    UI_Version.Refresh();
                }
                catch
                {
                    ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init("can't do that right now...", -1, false, true, true);
                }
                break;
            case "add item":
                // Typed text comes back through ItemSearch once the on-screen keyboard raises its
                // action.
                ManagerSingleton<UIManager>.I().GetPanel<UI_NewOnScreenKeyboard>().Init("", true);
                UI_NewOnScreenKeyboard.instance.action += ItemSearch;
                break;
            case "add ooblet":
                // First step of two: species is chosen here, rarity in the next list.
                Init_Ooblets();
                break;
            case "loc - toggle":
                LocalizedLibrary.runtimeTurnedOnLoc = !LocalizedLibrary.runtimeTurnedOnLoc;
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(LocalizedLibrary.localizationTurnedOn.ToString(), -1, false, true, true);
                break;
            case "loc - fr":
                LocalizedLibrary.lang = LocalizedGroup.Language.fr;
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(MetaManager.lang.ToString(), -1, false, true, true);
                break;
            case "loc - es":
                LocalizedLibrary.lang = LocalizedGroup.Language.es;
                break;
            case "loc - de":
                LocalizedLibrary.lang = LocalizedGroup.Language.de;
                break;
            case "fill farm":
                ManagerSingleton<WorldItemManager>.I().AutoGrow(DeveloperSettings.Get().autoFillCrops, false);
                break;
            default:
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init("unknown", -1, false, true, true);
                break;
        }
    }

    public void ItemSearch(string se)
    {
        // Lowercased so MatchesSearch compares case-insensitively. An empty search matches every
        // item, because Contains("") is true.
        itemSearch = se.ToLower();
        List<CollectableItem> list = FullItemLibrary.Get().GetFilteredItemList(MatchesSearch);
        List<string> comm = new List<string>();
        for (int i = 0; i < list.Count; i++)
        {
            comm.Add(list[i].referenceUUID);
        }
        lbh.Reset();
        Init(comm, new ListBehaviourHandler.ItemDelegate(Render_Item), new ListBehaviourHandler.ItemDelegate(Submit_Item));
    }

    /// <summary>
    /// Grants one of the item at this row's UUID and leaves the list open, so items can be added
    /// repeatedly.
    /// </summary>
    private void Submit_Item(int index, Transform root)
    {
        string myCommand = commands[index];
        InventoryManager.PlayerInventoryGetItem(FullItemLibrary.Get().GetItemByUUID(myCommand), false, 1, 1);
    }

    private bool MatchesSearch(CollectableItem itm)
    {
        return itm.name.ToLower().Contains(itemSearch) || itm.dispName.ToLower().Contains(itemSearch);
    }

    /// <summary>
    /// Must be set before GetFilteredItemList calls MatchesSearch.
    /// </summary>
    string itemSearch;

    private void SubmitQuality(int index, Transform root)
    {
        string myCommand = commands[index];
        // Converts the shown quality name back to a setting index and applies it.
        MetaManager.I().SetQualityLevelTo(MetaManager.GetIndexOfQualitySetting(MetaManager.QualityNameToQuality(commands[index])));
        BeginClose();
    }

    /// <summary>
    /// Holds the species between the species and rarity steps.
    /// </summary>
    OobletSpecies speciesChosen;

    private void SubmitOoblet(int index, Transform root)
    {
        string myCommand = commands[index];
        // Enum.Parse throws on names that aren't members; these strings came from ToString, so
        // they round-trip.
        speciesChosen = (OobletSpecies)Enum.Parse(typeof(OobletSpecies), myCommand);
        Init_OobletVariation();
    }

    private void SubmitOobletRarity(int index, Transform root)
    {
        string myCommand = commands[index];
        OobletSpeciesData.SpeciesVariation.Rarity rarityEnum = (OobletSpeciesData.SpeciesVariation.Rarity)Enum.Parse(typeof(OobletSpeciesData.SpeciesVariation.Rarity), myCommand);
        ManagerSingleton<OobletManager>.I().RandomFollowBaby(true, speciesChosen, rarityEnum, 1, 0);
        BeginClose();
    }

    private void SubmitScene(int index, Transform root)
    {
        // Finds the SceneTag whose name matches the row, then loads it and closes instantly. If
        // nothing matches, the panel closes normally.
        for (int i = 0; i < Enum.GetNames(typeof(SceneTag)).Length; i++)
        {
            SceneTag scene = (SceneTag)i;
            if (scene.ToString() == commands[index])
            {
                LoadScene(scene);
                BeginInstantClose();
                return;
            }
        }
        BeginClose();
    }

    private void LoadScene(SceneTag scene)
    {
        // The transition is set before BeginLoadScene, which starts the load; both fade times are
        // 0.4.
        ServiceSingleton<GameManager>.I().sceneTransition = new SceneTransition(scene, .4f, .4f);
        ServiceSingleton<GameManager>.I().BeginLoadScene();
    }

    void Update()
    {
        if (closing)
            return;
        // Ignores input while a newer modal, such as the on-screen keyboard, is above this panel.
        if (ManagerSingleton<UIManager>.I().NewerModalsExist(this))
            return;
        InputController ipc;
        Rewired.Player player;
        InputController.GetInputObjects(out ipc, out player);
        if (ipc.CancelBtn(player))
        {
            BeginClose();
        }
    }

    /// <summary>
    /// Closes every other modal first, then opens the panel on the main command list.
    /// </summary>
    internal static void Open()
    {
        ManagerSingleton<UIManager>.I().CloseAllModals();
        ManagerSingleton<UIManager>.I().GetPanel<UI_DebugBox>(null, 0).Init();
    }

    internal static bool quickForceNinUI;
}
