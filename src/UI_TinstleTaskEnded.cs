/*
 * Shows the end-of-task celebration for a town project. Awake requests the generic modal. Init
 * switches music, tints that modal, places the tinstle NPC playing its celebrate animation and
 * draws the task, and closing undoes each of these. Cancel starts closing unless the panel is
 * opening or closing.
 */
using UnityEngine;
using TownProjects;
using Badges;

public class UI_TinstleTaskEnded : UI_Panel, IRecordInstance
{
    public static UI_TinstleTaskEnded instance;

    public Transform npcHook;

    UINPC tinstle;

    public MusicTag music;

    public Color modalColor;

    MusicTag oldMusic;

    public Transform tinstleTaskRenderer;

    public TMPro.TMP_Text[] headerTexts;

    public void RecordInstance()
    {
        instance = this;
    }

    


    /// <summary>
    /// Requested here because Init reads UI_GenericModal.instance to set its colour.
    /// </summary>
    void Awake()
    {
        ManagerSingleton<UIManager>.I().GetPanel<UI_GenericModal>(null, 4);
    }

    public void Init(TownProjectTag tag)
    {
        oldMusic = ManagerSingleton<MusicManager>.I().currentMusic;
        ManagerSingleton<MusicManager>.I().TransitionToThisMusic(music, 0.01F, 0.3F);

        UI_GenericModal.instance.SetColor(modalColor);

        tinstle = UINPC.Get(NPCName.tinstle, npcHook);
        tinstle.OverrideAnimation(NPCLibrary.Get().tinstleCelebrate);

        UI_TinstleTasks_New.RenderTP_S(tag, tinstleTaskRenderer);
    }

    public override void OnPanelIsClosing()
    {
        ManagerSingleton<MusicManager>.I().TransitionToThisMusic(oldMusic, 0.01F, 1F);
        UINPC.End(NPCName.tinstle);
        UI_GenericModal.CloseIfInstanced();
    }

    public void Update()
    {
        // Input is ignored during the open and close transitions.
        if (closing || opening) return;

        InputController input;
        Rewired.Player player;
        InputController.GetInputObjects(out input, out player);

        if (input.CancelBtn(player))
        {
            BeginClose();
        }
    }
}
