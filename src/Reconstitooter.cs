/*
 * Trash-recycling machine that only works after the cleanup project has begun. While that project
 * is active, using the machine plays a cutscene instead of recycling. Later uses with Mystery Cans
 * in the inventory put the player in a cutscene at playerHook. Once ready, each confirm press
 * consumes one can and spits one random item out at pickupHook. Cancel runs Exit, which undoes the
 * tool hiding, the spit curve, the camera and the state.
 */
using System.Collections;
using UnityEngine;

public class Reconstitooter : MonoBehaviour, IInteractable
{
    public CameraSetting camSetting;
    public string sanimation = "yay";
    public Transform pickupHook;
    public bool ready;
    float lastReconstitoot;
    public Transform playerHook;

    public void DetermineAction(PlayerInteraction i)
    {
        // Before the cleanup project has begun, the interaction queues no action at all.
        if (!TownProjectState.Get(TownProjects.TownProjectTag.legacy_cleanupTrash).HasBegun()) return;

        if (i.btnPress == 0)
            i.completeAction += BeginReconstitoot;
    }

    public bool CanBeInteractedWith()
    {
        return true;
    }

    public string[] FetchHeaders()
    {
        return new string[] { };
    }

    public void BeginReconstitoot(PlayerInteraction i)
    {
        // While the project is active, the cutscene plays and the project is marked seen; no can
        // is needed for this.
        if (TownProjectState.Get(TownProjects.TownProjectTag.legacy_cleanupTrash).Status == TownProjects.TownProjectStatus.active)
        {
            NewCutsceneSystem.StaticGO(UnlockLibrary.Get().reconstitootCustscene);
            TownProjectState.Get(TownProjects.TownProjectTag.legacy_cleanupTrash).MarkAsSeen(false);
            return;
        }

        if (HasTrash())
            StartCoroutine(BeginReconstitoot_Routine());
        else
            ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText(
                "You don't have any Mystery Cans to reconstitoot", true);
    }

    IEnumerator BeginReconstitoot_Routine()
    {
        NoToolJoint();

        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene);
        CameraLerp.instance.ChangeTarget(this.transform, false);
        CameraLerp.instance.SwitchState(camSetting);
        CameraLerp.instance.InstantSnapToState();
        Player.instance.navMeshAgent.isStopped = true;
        Player.instance.transform.position = playerHook.position;
        Player.instance.transform.rotation = playerHook.rotation;

        yield return new WaitForSeconds(1f);

        ready = true;

        // The static spit-curve flag stays on for every spawn until Exit turns it off.
        PickupSpawner.useSpitCurve = true;
        ManagerSingleton<UIManager>.I().GetPanel<UI_ReconstitootTooltip>();
    }

    bool HasTrash()
    {
        return InventoryManager.PlayerInv().HasItem(FullItemLibrary.Get().GetItem("TrashItem"));
    }

    void Update()
    {
        if (!ready) return;
        // A press is taken at most every 0.15 s of scaled time and never while a reward or info
        // dialog is open. These early returns also skip the cancel check.
        if (Time.time < lastReconstitoot + 0.15f) return;

        if (UI_JunkGet_Simple.instance != null || UI_InfoDialog.instance != null) return;

        InputController i;
        Rewired.Player p;
        InputController.GetInputObjects(out i, out p);

        if (i.ClickOrConfirm(p))
        {
            // When the cans run out a message shows and the frame ends, so cancel is read only on
            // later frames.
            if (!HasTrash())
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText(
                    "You don't have any more Mystery Cans to reconstitoot!", true);
                return;
            }

            Reconstitoot();
            lastReconstitoot = Time.time;
        }

        if (i.CancelBtn(p))
        {
            Exit();
        }
    }

    void Exit()
    {
        PickupSpawner.useSpitCurve = false;
        ready = false;
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.normal);
        CameraLerp.instance.DefaultState();
        CameraLerp.instance.ChangeTargetToPlayer();
        CameraLerp.instance.InstantSnapToState();
        YesToolJoint();

        if (UI_ReconstitootTooltip.instance != null)
            UI_ReconstitootTooltip.instance.BeginClose();
    }

    void YesToolJoint()
    {
        ToolJoint.disableToolForNow_forAnimationStuff = false;
        Player.instance.GetComponentInChildren<ToolJoint>().ShowTool();
    }

    void NoToolJoint()
    {
        ToolJoint.disableToolForNow_forAnimationStuff = true;
        Player.instance.GetComponentInChildren<ToolJoint>().HideTool();
    }

    void Reconstitoot()
    {
        ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().reconstitoot);

        InventoryManager.PlayerInv().ConsumeThis(FullItemLibrary.Get().GetItem("TrashItem"));
        HelperMonkey.I().PopThis(transform);
        UI_ReconstitootTooltip.Boop();
        // The clip is named by sanimation, so it can be set per machine.
        Object.FindObjectOfType<PlayerAnimator>().PlayClip(sanimation, 1f);
        ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.reconstitootedACan);

        // The second roll is reached only when the first fails. If each call succeeds with its
        // given percent, gummies come about 77% of the time, nurny about 19.55% and a token about
        // 3.45%.
        if (HelperMonkey.PercentBasedChance(77))
            GiveGummy();
        else if (HelperMonkey.PercentBasedChance(85))
            GiveNurny();
        else
            GiveToken();
    }

    void GiveToken()
    {
        PickupSpawner.I().ItemExplosion_New(FullItemLibrary.Get().GetItem("GotsaponToken"), 1, pickupHook.position);
    }

    void GiveGummy()
    {
        PickupSpawner.I().ItemExplosion_New(FullItemLibrary.Get().GetItem("GummiesItem"), 1, pickupHook.position);
    }

    void GiveNurny()
    {
        PickupSpawner.I().ItemExplosion_New(FullItemLibrary.Get().GetItem("nurny"), 1, pickupHook.position);
    }
}
