/*
 * Asks the player to confirm starting a town project. Init points the camera at the project's
 * indicator, or at the given target when no indicator is found, and enters the cutscene state. It
 * then calls Init_NoCam, which renders the project text and disables the button when the project
 * is locked. Closing restores the default camera and normal state only for panels opened through
 * Init. It then runs action after Yes, or cancelAction otherwise.
 */
using System;
using UnityEngine;
using TownProjects;

public class UI_TinstleTaskInitiate : UI_Panel, IRecordInstance
{
    public static UI_TinstleTaskInitiate instance;

    public RectTransform tpRoot;

    public GameObject beaconMsg;

    public CameraSetting camSetting;

    public float[] camOffsets;
    public float[] camOffsets2;

    private bool isLocked;

    public delegate void DoThis();

    public event DoThis action;
    public event DoThis cancelAction;

    private static TextObject youCantDoThisYet;

    private bool cheat;

    public void RecordInstance()
    {
        instance = this;
    }

    /// <summary>
    /// True when there is no instance or the instance has started closing.
    /// </summary>
    public static bool ClosedOrClosing()
    {
        if (UI_TinstleTaskInitiate.instance == null)
        {
            return true;
        }
        if (UI_TinstleTaskInitiate.instance.closing)
        {
            return true;
        }
        return false;
    }

    public static void LocalizeStrings()
    {
        UI_TinstleTaskInitiate.youCantDoThisYet = TextObject.Create("UI_General/youCantDoThisYet", "You can't do this task yet!");
    }

    public void Init(TownProjectTag tag, Transform _target, CameraSetting overrideCam = null)
    {
        Transform cameraTarget = _target;

        TownProjectIndicator tpi = TownProjectIndicator.Find(tag);
        if (tpi != null) cameraTarget = tpi.transform;

        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene);
        CameraLerp.instance.ChangeTarget(cameraTarget);

        CameraSetting set = null;
        if (overrideCam == null)
        {
            // A copy is made so the per-tag offsets do not change the shared camSetting asset.
            // Both offset arrays are indexed by the tag's enum value and need an entry for it.
            set = UnityEngine.Object.Instantiate(camSetting);

            set.orientationOffsetFromTarget = camOffsets[(int)tag];
            set.height += camOffsets2[(int)tag];
        }
        else
        {
            set = overrideCam;
        }

        CameraLerp.instance.SwitchState(set);

        // Init_NoCam sets noCam to true, so it is set back to false afterwards; closing then
        // restores the camera.
        Init_NoCam(tag);
        noCam = false;
    }

    internal void DisplayBeaconMessage()
    {
        if(beaconMsg != null)
        {
            beaconMsg.SetActive(true);
        }
    }

    public void NoButton()
    {
        // Hides the parent of the first AltButtonJuice2, found even when inactive.
        GetComponentInChildren<AltButtonJuice2>(true).gameObject.transform.parent.gameObject.SetActive(false);
    }

    bool noCam;
    public void Init_NoCam(TownProjectTag tag)
    {
        noCam = true;

        isLocked = TownProjectState.Get(tag, true).EV().IsLocked();

        // Earlier subscribers to action are dropped here, so callers attach action after Init or
        // Init_NoCam.
        action = null;
        RenderTownProject(tag, tpRoot);

        if (isLocked)
        {
            GetComponentInChildren<AltButtonJuice2>().Disable(true);
        }
    }

    public ContainedText tpheader;
    public ContainedText toDoContainer;
    public ContainedText requirementContianer;
    public MyContentSizeFitter fitter;

    void RenderTownProject(TownProjectTag tag, RectTransform tpRootv)
    {
        tpheader.SetText(TownProject.Get(tag).projectDescription_obj);
        toDoContainer.SetText(TownProject.Get(tag).description_obj);

        // Projects with no displayed requirement hide the requirement box; the fitter then resizes
        // around the text that is shown.
        if (TownProject.Get(tag).DisplayUnlockRequirement())
        {
            requirementContianer.SetText(TownProject.Get(tag).GetRequirementText());
        }
        else
        {
            requirementContianer.gameObject.SetActive(false);
        }

        fitter.Resize(true);
    }

    bool didYes = false;
    public void Yes()
    {
        // A locked project closes only when cheat is set. Otherwise the can't-do-this-yet tip is
        // shown and the panel stays open.
        if (!isLocked || cheat)
        {
            didYes = true;
            BeginClose();
        }
        else
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(youCantDoThisYet.ToString(), -1, false);
        }
    }

    public override void OnPanelIsClosing()
    {
        base.OnPanelIsClosing();

        if (!noCam)
        {
            CameraLerp.InstantDefault();
            ServiceSingleton<GameManager>.I().GoToNormalState();
        }

        // The action runs only after a confirmed Yes; cancel closes without it and runs cancelAction.
        if (didYes)
        {
            if (action != null) action();
        }
        else if (cancelAction != null) cancelAction();
    }

    public void Update()
    {
        if (closing) return;

        InputController input;
        Rewired.Player player;
        InputController.GetInputObjects(out input, out player);

        // Cancel closes with didYes false, so cancelAction runs.
        if (input.CancelBtn(player))
        {
            BeginClose();
        }
    }
}
