/*
 * Panel listing a configured set of town projects, each with a colored status tag. Status turns a
 * project's state into a rank from 0 to 4 (active, available, locked, hidden, complete); the rank
 * sorts the list when sort is set and indexes the three color arrays and the tag strings, so each
 * array needs at least five entries. LocalizeStrings has to run before any row is drawn, since the
 * static tag texts stay null until then. Other panels read the prefab's list and colors through
 * GetShowThese and the public RenderTP_S without an open instance.
 */
using System;
using System.Collections.Generic;
using TownProjects;

using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class UI_TinstleTasks_New : UI_Panel, IRecordInstance
{
    public static UI_TinstleTasks_New instance;
    public void RecordInstance() { instance = this; }

    public List<TownProjectTag> showThese;

    /// <summary>
    /// Each array is indexed by the Status rank 0 to 4.
    /// </summary>
    public Color[] bgColors;
    public Color[] tagColors;
    public Color[] textColors;

    public ListBehaviourHandler lbh;
    public bool sort;

    public static TextObject activeTag;
    public static TextObject availableTag;
    public static TextObject lockedTag;
    public static TextObject hiddenTag;
    public static TextObject completeTag;

    public static TextObject completeAlert;

    /// <summary>
    /// RenderTP_S reads all five tag texts, so this must be called before the first row is
    /// rendered.
    /// </summary>
    public static void LocalizeStrings()
    {
        activeTag = TextObject.Create("UI_General/tinstleTasks_activeTag", "active");
        availableTag = TextObject.Create("UI_General/tinstleTasks_availableTag", "available");
        lockedTag = TextObject.Create("UI_General/tinstleTasks_lockedTag", "locked");
        hiddenTag = TextObject.Create("UI_General/tinstleTasks_hiddenTag", "hidden");
        completeTag = TextObject.Create("UI_General/tinstleTasks_completeTag", "complete");

        completeAlert = TextObject.Create("UI_General/tinstleTasks_completeAlert", "Tinstle Task: {0} is complete! Go you!");
    }

    public void Init()
    {
        // Sorts in place by rank only, e.g. active (0) rows come before available (1), locked (2),
        // hidden (3) and complete (4); List.Sort is not stable, so projects of equal rank may
        // change their order.
        if ( sort )
            showThese.Sort((TownProjectTag x, TownProjectTag y) => Status(TownProjectState.Get(x)).CompareTo( Status(TownProjectState.Get(y)) ));
        lbh.renderDelegate += RenderTP;
        lbh.submitDelegate += SubmitTP;
        lbh.FillList(showThese.Count);
    }

    public static List<TownProjectTag> GetShowThese()
    {
        GameObject prefab = ManagerSingleton<UIManager>.I().GetPanelPrefabByType(typeof(UI_TinstleTasks_New));
        UI_TinstleTasks_New script = prefab.GetComponent<UI_TinstleTasks_New>();
        return script.showThese;
    }

    int Compare(TownProjectTag x, TownProjectTag y)
    {
        return Status(TownProjectState.Get(x)).CompareTo(Status(TownProjectState.Get(y)));
    }

    private void SubmitTP(int index, Transform root)
    {
        TownProjectTag tag = showThese[index];
        int status = Status(TownProjectState.Get(tag));
        // Rank 2 is locked and rank 3 is hidden; every other row opens the initiate panel for its
        // project.
        if (status == 2 || status == 3) return; // cant or shouldnt interact

        UI_TinstleTaskInitiate ui = ManagerSingleton<UIManager>.I().GetPanel<UI_TinstleTaskInitiate>(null, 1);
        ui.Init_NoCam(tag);
        UI_TinstleTaskInitiate.instance.NoButton();
        UI_TinstleTaskInitiate.instance.DisplayBeaconMessage();
    }

    /// <summary>
    /// Available becomes 1, or 2 when its EV is locked; hidden becomes 3; doneTimer and done become
    /// 4; active and activeSeen become 0; any other status falls back to 2, the locked rank.
    /// </summary>
    private static int Status(TownProjectState tp)
    {
        switch ( tp.Status )
        {
            case TownProjectStatus.available:
                if (tp.EV().IsLocked()) return 2;
                return 1;
            case TownProjectStatus.hidden:
                return 3;
            case TownProjectStatus.doneTimer:
            case TownProjectStatus.done:
                return 4;
            case TownProjectStatus.active:
            case TownProjectStatus.activeSeen:
                return 0;
            default:
                return 2;
        }
    }

    private void RenderTP(int index, Transform root)
    {
        RenderTP_S(showThese[index], root, bgColors, tagColors, textColors);
    }

    public static void RenderTP_S(TownProjectTag tag, Transform root)
    {
        // Takes the colors from the panel prefab, so another list can draw a task row with the
        // same look while this panel is closed.
        GameObject prefab = ManagerSingleton<UIManager>.I().GetPanelPrefabByType(typeof(UI_TinstleTasks_New));
        UI_TinstleTasks_New script = prefab.GetComponent<UI_TinstleTasks_New>();

        RenderTP_S(tag, root, script.bgColors, script.tagColors, script.textColors);

    }

    private static void RenderTP_S(TownProjectTag tag, Transform root, Color[] bgColors, Color[] tagColors, Color[] textColors)
    {
        string desc = TownProject.Get(tag).projectDescription_obj;
        
        TMPro.TMP_Text label_text = root.Find("btn/bg/taskName_container").GetComponent<ContainedText>().textComponent;

        int index = Status(TownProjectState.Get(tag));
        
        TownProjectStatus status = TownProjectState.Get(tag).Status;

        // Picks the tag text by rank, e.g. a hidden project (3) gets hiddenTag; the array is
        // rebuilt for every row drawn.
        string state = new string[] { activeTag.ToString(), availableTag.ToString(), lockedTag.ToString(), hiddenTag.ToString(), completeTag.ToString() }[index];
        
        // Hidden projects show a question mark in place of their description.
        label_text.text = (index == 3) ? "?" : desc;
        root.Find("btn/bg").GetComponent<Image>().color = bgColors[index];
        root.Find("btn/bg/tag/bg").GetComponent<Image>().color = tagColors[index];
        label_text.color = textColors[index];
        root.Find("btn/bg/tag").GetComponent<ContainedText>().SetText(state);
    }
    
    void Update()
    {
        // Input is ignored while the panel animates or another panel is above it; otherwise cancel
        // closes it.
        if ((closing || opening)) return;
        if (UIManager.I().highestModal != this) return;

        // input
        InputController.GetInputObjects(out InputController input, out Rewired.Player player);
        if (input.CancelBtn(player)) BeginClose();
    }
}
