/*
 * Grave marker that shows its raw text in an info dialog, frames it from cameraHook and enters
 * dialogue state; reading it while the Halloween event waits on the grave moves that event to
 * isActive.
 */
using UnityEngine;

public class ReadableEventGrave : MonoBehaviour, IInteractable
{
    public Transform cameraHook;
    [TextArea(3, 3)] public string textToRead = "goobygabby";

    public void DetermineAction(PlayerInteraction i)
    {
        if (i.btnPress == 0)
            i.completeAction += LookAtSign;
    }

    public void LookAtSign(PlayerInteraction i)
    {
        // Nothing happens while dialogue is running or an info dialog is already open.
        if (ServiceSingleton<GameManager>.I().currentState == GameManager.GameState.dialogue)
            return;

        if (UI_InfoDialog.instance != null) return;

        // Both close flags are set on the dialog, so closing it brings back the default camera and
        // normal mode.
        ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText(textToRead).onClose_defaultCameraState = true;
        UI_InfoDialog.instance.onClose_normalGameMode = true;
        CameraLerp.instance.ChangeTarget(cameraHook, false);
        CameraLerp.instance.SwitchState("readingASign");
        CameraLerp.instance.Zoom(-1);
        CameraLerp.instance.InstantSnapToState();
        CameraLerp.instance.Zoom(1f);
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.dialogue);

        EventChain_HalloweenEvent halloweenEvent = EventChain_HalloweenEvent.instance;
        if (halloweenEvent && halloweenEvent.GetES() == EventChain_HalloweenEvent.EventState.readingGrave)
            halloweenEvent.SetES(EventChain_HalloweenEvent.EventState.isActive);
    }

    public bool CanBeInteractedWith()
    {
        return true;
    }

    public string[] FetchHeaders()
    {
        return new string[] { };
    }
}
