/*
 * Mining spot where interacting puts the player in a frameless cutscene at playerHook, holding a
 * spawned pickaxe. After a one-second delay, Update reads input each frame. Clicks play a clink
 * animation at a limited rate, and low energy blocks them. Cancel runs ExitMiningState, which
 * undoes the setup step by step.
 */
using System.Collections;
using UnityEngine;

public class Pickaxe_Interactor : MonoBehaviour, IInteractable
{
    public static Pickaxe_Interactor instance;
    GameObject instancedPickaxe;
    public GameObject pickaxePrefab;
    public Transform playerHook;
    private bool ready;
    public MeshRenderer worldPickaxe;
    public Transform dropPosition;
    public Transform particlePosition;
    float lastPerform;
    float lastClick;


    public void Awake()
    {
        // The static instance is whichever mining spot woke last.
        instance = this;
    }

    public bool CanBeInteractedWith()
    {
        return true;
    }

    public void DetermineAction(PlayerInteraction i)
    {
        if (i.btnPress == 0)
            i.completeAction += BeginMine;
    }

    void BeginMine(PlayerInteraction i)
    {
        StartCoroutine(BeginMine_Routine());
    }

    public string[] FetchHeaders()
    {
        return new string[] { };
    }

    IEnumerator BeginMine_Routine()
    {
        ManagerSingleton<UIManager>.I().GetPanel<UI_MiningUI>();

        PlayerAnimator.sleepinessAllowed = false;
        worldPickaxe.enabled = false;

        ToolJoint.Get().Cutscene_NoTool(true);
        instancedPickaxe = Instantiate(pickaxePrefab, Player.instance.rightHand);
        Player.instance.PA().OverrideIdleAnimation(PlayerAnimationLibrary.Get().playerIdles[10]);

        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene_noFrame);
        CameraLerp.instance.ChangeTarget(this.transform, false);
        CameraLerp.instance.SwitchState(GraphicsLibrary.Get().miningCam);
        CameraLerp.instance.InstantSnapToState();
        Player.instance.navMeshAgent.isStopped = true;
        Player.instance.transform.position = playerHook.position;
        Player.instance.transform.rotation = playerHook.rotation;

        yield return new WaitForSeconds(1f);

        // Input is read only after this delay, so a press during the setup second is ignored.
        ready = true;
    }

    void ExitMiningState()
    {
        PlayerAnimator.sleepinessAllowed = true;
        worldPickaxe.enabled = true;

        ServiceSingleton<GameManager>.I().GoToNormalState();
        CameraLerp.InstantDefault();
        ready = false;
        ToolJoint.Get().Cutscene_NoTool(false);
        Player.instance.PA().OverrideIdleAnimation(PlayerAnimationLibrary.Get().playerIdles[0]);

        if (instancedPickaxe != null)
            Destroy(instancedPickaxe);

        UI_MiningUI.CloseIfInstanced();
    }

    public bool RecentlyClicked()
    {
        // Unscaled time keeps these timers running at any time scale.
        return Time.unscaledTime - lastClick < 0.5f;
    }

    void Update()
    {
        if (!ready) return;

        InputController i;
        Rewired.Player p;
        InputController.GetInputObjects(out i, out p);

        if (i.ClickOrConfirm(p))
        {
            // Below 5 energy the click shows an error and the frame ends, so cancel isn't read on
            // that frame.
            if (NotEnoughEnergy())
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(
                    UI_ShopCheckout.notEnoughEnergy.ToString());
                return;
            }

            lastClick = Time.unscaledTime;
        }

        // A clink plays at most once per second, and only while the last click is under 0.5 s old.
        // For example, clicks at 10.0, 10.6 and 11.2 give clinks at 10.0 and 11.0 only, because
        // the last click stops counting at 11.7, before the next clink is due at 12.0.
        if (RecentlyClicked() && Time.unscaledTime >= lastPerform + 1f)
        {
            lastPerform = Time.unscaledTime;
            Player.instance.PA().PlayClip("Pickaxe_Clink", 1f);
        }

        if (i.CancelBtn(p))
            ExitMiningState();
    }

    bool NotEnoughEnergy()
    {
        return ManagerSingleton<InventoryManager>.I().currentPlayerEnergy < 5f;
    }
}
