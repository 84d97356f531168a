/*
 * Lever for one Oobnet tower, chosen by leverTag2. It can be used only at that tower's matching
 * event-chain step. Pulling it plays a switch sound and hands control to that chain. On Awake the
 * handle angle shows the tower's saved on or off state, and AnimateOn tweens it to on.
 */
using Prime31.ZestKit;
using UnityEngine;
using static OobnetSignal;

public class OobnetLever : MonoBehaviour, IInteractable
{
    public Tower leverTag2;
    public Transform handle;

    public void DetermineAction(PlayerInteraction i)
    {
        if (i.btnPress == 0)
            i.completeAction += PullLever;
    }

    public string[] FetchHeaders() { return new string[] { }; }

    /// <summary>
    /// Towers with no case here are always usable. Each event-chain case also needs its chain
    /// instance, so when none is loaded that lever can't be used.
    /// </summary>
    public bool CanBeInteractedWith()
    {
        switch (leverTag2)
        {
            default: return true;
            case Tower.mamoonia: return EventChain_Mamoonia.instance != null && EventChain_Mamoonia.GetES() == EventChain_Mamoonia.EventState.inTower_afterCutscene;
            case Tower.badgetown: return TownProjectState.Get(TownProjects.TownProjectTag.badgetownOobnetTower).IsActive();
            case Tower.nullwhere: return EventChain_NullwhereTrail3.instance != null && EventChain_NullwhereTrail3.GetES() == EventChain_NullwhereTrail3.EventState.defeatedPezboot;
            case Tower.portforward: return EventChain_PortForward.instance != null && EventChain_PortForward.GetES() == EventChain_PortForward.EventState.turnOn;
            case Tower.pantsabearHill: return EventChain_PantsabearHill.instance != null && EventChain_PantsabearHill.GetES() == EventChain_PantsabearHill.EventState.turnOn;
            case Tower.tippyTop: return EventChain_TippyTop.instance != null && EventChain_TippyTop.GetES() == EventChain_TippyTop.EventState.turnOn;
        }
    }

    public void PullLever(PlayerInteraction i)
    {
        // The sound plays before the switch, so the Badgetown lever sounds even when it returns
        // early.
        ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().towerFlipSwitch);

        switch (leverTag2)
        {
            case Tower.mamoonia:
                EventChain_Mamoonia.instance.LeverPulled();
                break;

            case Tower.badgetown:
                // Until world event flag 0 is set, the Badgetown lever stops here, after the
                // sound.
                if (!WorldEventChain.GetBool(0)) return;

                EventChain_TownProjects.instance.LeverPulled_Badgetown(this);
                break;

            case Tower.nullwhere:
                EventChain_NullwhereTrail3.instance.LeverPulled();
                break;

            case Tower.portforward:
                EventChain_PortForward.instance.LeverPulled();
                break;

            case Tower.pantsabearHill:
                EventChain_PantsabearHill.instance.LeverPulled();
                break;

            case Tower.tippyTop:
                EventChain_TippyTop.instance.LeverPulled();
                break;
        }
    }

    /// <summary>
    /// The handle angle is the on/off state: +50 means on, and -50 wraps to 310 in Unity's 0 to 360
    /// range, so only angles below 180 read as on.
    /// </summary>
    internal bool isFlipped()
    {
        return handle.localEulerAngles.x > 0 && handle.localEulerAngles.x < 180;
    }

    public void AnimateOn()
    {
        // A half-second tween to the on angle, with a back-out ease that overshoots before it
        // settles.
        handle.ZKlocalEulersTo(new Vector3(50f, 0f, 0f), 0.5f).setEaseType(EaseType.BackOut).start();

    }

    void RenderAsOnOrOff(Tower t)
    {
        // The tower states are indexed by the Tower value, so their order must follow that enum.
        bool isOn = GetTowerStates()[((int)t)];
        handle.localEulerAngles = new Vector3(isOn ? 50 : -50, 0, 0);
    }

    void Awake()
    {
        RenderAsOnOrOff(leverTag2);
    }
}
