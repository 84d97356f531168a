/*
 * Sign that shows its localized text in an info dialog, frames it from cameraHook and enters
 * dialogue state. If hidePlayer is set, the player is hidden while the dialog is open. The stand
 * helper methods ask for a stand distance of exactly 1, except on PC or when dontWalkToMe is set.
 */
using UnityEngine;

public class ReadableSign : MonoBehaviour, IInteractable, IStandHelper
{
    public Transform cameraHook;
    [TextArea(3, 3)] public string textToRead = "goobygabby";
    TextObject textToRead_localized;
    public bool hidePlayer = true;
    public bool dontWalkToMe = false;
    public CameraSetting overrideCameraIfApplicable;

    public void Awake()
    {
        // The lookup key is derived from the raw text, which also serves as the default text.
        textToRead_localized = TextObject.Create("UI_SignsAndReadables/ReadableSign_" + TextObject.GeneratedAddress(textToRead), textToRead);
    }

    public void DetermineAction(PlayerInteraction i)
    {
        if (i.btnPress == 0)
            i.completeAction += LookAtSign;
    }

    public void LookAtSign(PlayerInteraction i)
    {
        if (ServiceSingleton<GameManager>.I().currentState == GameManager.GameState.dialogue)
            return;

        if (UI_InfoDialog.instance != null) return;

        ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText(textToRead_localized.ToString()).onClose_defaultCameraState = true;

        if (hidePlayer)
        {
            Player.instance.BeVisible(false);
            // UnhidePlayer removes itself after running, so the player is shown again once per
            // read.
            UI_InfoDialog.instance.action += UnhidePlayer;
        }

        UI_InfoDialog.instance.onClose_normalGameMode = true;
        CameraLerp.instance.ChangeTarget(cameraHook, false);
        if (overrideCameraIfApplicable == null)
        {
            CameraLerp.instance.SwitchState("readingASign");
            CameraLerp.instance.Zoom(-1);
            CameraLerp.instance.InstantSnapToState();
            CameraLerp.instance.Zoom(1f);
        }
        else
        {
            // An override setting switches the camera in one step instead of running the
            // reading-sign zoom sequence.
            CameraLerp.InstantSwitch(cameraHook, overrideCameraIfApplicable);
        }

        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.dialogue);
    }

    public bool CanBeInteractedWith()
    {
        return true;
    }

    public string[] FetchHeaders()
    {
        return new string[] { };
    }

    void UnhidePlayer()
    {
        Player.instance.BeVisible(true);
        UI_InfoDialog.instance.action -= UnhidePlayer;
    }

    public NumberLibrary.MinMax GetStandDistance() => new NumberLibrary.MinMax(1, 1);
    public PlayerInteraction.StandRequirement GetStandRequirement()
    {
        // PC builds never ask for a stand spot, whatever dontWalkToMe holds.
        if (BuildProperties.pc) return PlayerInteraction.StandRequirement.none;
        if (dontWalkToMe) return PlayerInteraction.StandRequirement.none;
        return PlayerInteraction.StandRequirement.specifyDistance;
    }
}
