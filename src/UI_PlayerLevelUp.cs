/*
 * Runs the level-up fanfare panel in one of two modes. Init_PlayerLevelUp lists tinstle tasks
 * unlocked by the levels just reached, and Init_Generic shows a given title and message. On close,
 * generic mode closes the generic modal, player level-up mode opens the ooblet summary, and
 * onClose runs last in both cases.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Linq;

public class UI_PlayerLevelUp : UI_Panel, IRecordInstance {
    public static UI_PlayerLevelUp instance;
    public TMP_Text[] fanfareText;
    public ListBehaviourHandler lbh;
    public TMP_Text msg;
    public void RecordInstance() {
        instance = this;
    }

    public enum Mode {
        generic, playerLevelUp        
    }
    public Mode mode;
    public void Init_PlayerLevelUp(List<int> levelUpsHappened) {
        mode = Mode.playerLevelUp;
        for (int i = 0; i < fanfareText.Length; i++) {
            fanfareText[i].text = "you leveled up!";
        }

        List<TownProjects.TownProjectTag> allTags = UI_TinstleTasks_New.GetShowThese();
        tps = new List<TownProjects.TownProjectTag>();
        foreach(TownProjects.TownProjectTag tag in allTags) {
            TownProjects.TownProject tp = TownProjects.TownProject.Get(tag);
            TownProjectState projectState = TownProjectState.Get(tag, true);
            // A task is listed when it is unlocked, has a nonzero level requirement and some
            // unlock requirements, and that level is among the ones just gained, e.g. gains [4, 5]
            // include a task that needs level 5.
            if (projectState.EV().IsLocked() == false && tp.playerLevelRequirement != 0 && tp.unlockRequirements.Length != 0 && levelUpsHappened.Contains(tp.playerLevelRequirement)) {
                tps.Add(tag);                
            }
        }

        // The message depends on whether any task qualified.
        msg.text = tps.Count == 0 ? "Great job!" : "There are new tinstle tasks:";

        lbh.renderDelegate += RenderTP;
        lbh.FillList(tps.Count);
    }

    public void Init_Generic(string t, string m) {
        mode = Mode.generic;
        for (int i = 0; i < fanfareText.Length; i++) {
            fanfareText[i].text = t;
        }

        msg.text = m;
    }

    /// <summary>
    /// Filled only by Init_PlayerLevelUp; RenderTP indexes it per list item.
    /// </summary>
    List<TownProjects.TownProjectTag> tps;
    private void RenderTP(int index, Transform root) {
        UI_TinstleTasks_New.RenderTP_S(tps[index], root);
    }

    public delegate void OnClose();
    /// <summary>
    /// Called after the mode-specific close work, if set.
    /// </summary>
    public OnClose onClose;

    public void DoneBtn() {
        if (closing || opening) { return; }

        End();        
    }
    void End() {
        BeginClose();

        switch (mode)            {
            case Mode.generic:
                UI_GenericModal.CloseIfInstanced();
                break;
            case Mode.playerLevelUp:
                ManagerSingleton<UIManager>.I().GetPanel<UI_OobletSummary>().Init();
                break;
        }
        

        if(onClose != null) {
            onClose();
        }
    }


}
