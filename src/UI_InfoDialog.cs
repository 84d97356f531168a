/*
 * A modal info or error dialog that types out text through NewScrollingText. It resizes its box to
 * fit the text and closes on the cancel input when it is the topmost modal. End can reset the
 * camera, return the game to normal state and run the subscribed action before closing. ShowText
 * clears both onClose flags and returns the dialog, so callers set those flags after ShowText.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_InfoDialog : UI_Panel, IRecordInstance
{
    public delegate void DoThis();
    public event DoThis action;

    public static UI_InfoDialog instance;
    [HideInInspector]
    public bool onClose_defaultCameraState = false;
    [HideInInspector]
    public bool onClose_normalGameMode = false;

    bool _simple = false;
    /// <summary>
    /// The dialog is sized via GetComponentInChildren&lt;WobbleDriver&gt;() rather than through
    /// this field.
    /// </summary>
    public NewScrollingText scrollingText; public WobbleDriver wd;

    public float heightPadding = 100;
    float width;

    public void RecordInstance()
    {
        instance = this;
    }

    public override float fontSizeScale => 1.3f;

    public UI_InfoDialog ShowText(string str, bool playErrorSound = true, float boxWidth = 700)
    {
        // Width is stored before CalculateHeight, which reads it for the box size.
        width = boxWidth;
        onClose_normalGameMode = false;
        onClose_defaultCameraState = false;

        // The text area is 100 narrower than the box. Example: a 700 box wraps text at 600, and
        // text 240 high gives a 700 × 340 box with the default padding.
        CalculateHeight(str, boxWidth - 100);

        scrollingText.BeginWrite(str);

        if (playErrorSound)
            AudioLibrary.Get().errorSound.Play();
        return this;
    }

    public void Reposition(float y)
    {
        (transform.Find("panel/box") as RectTransform).anchoredPosition = new Vector2(0, y);
    }

    public void CalculateHeight(string text, float textWidth)
    {
        var textRect = scrollingText.transform as RectTransform;
        var s = textRect.sizeDelta;
        s.x = textWidth;
        textRect.sizeDelta = s;

        var tmpText = scrollingText.GetComponent<TMPro.TMP_Text>();
        tmpText.text = text;
        //to accurately get the max value, we must forceMeshUpdate
        tmpText.ForceMeshUpdate();
        float h = tmpText.GetPreferredValues().y;

        var newDims = new Vector2(width, h + heightPadding);

        GetComponentInChildren<WobbleDriver>().OverrideDims(newDims);
    }

    public void Update()
    {
        if (closing)
        {
            return;
        }

        // Only the topmost modal reacts to cancel, so a dialog stacked underneath stays open.
        if (ManagerSingleton<UIManager>.I().highestModal != this)
        {
            return;
        }

        InputController controller;
        Rewired.Player player;
        InputController.GetInputObjects(out controller, out player);

        if (controller.CancelBtn(player))
        {
            End();
        }
    }

    public void ShowModal()
    {
        transform.Find("modal").gameObject.SetActive(true);
    }

    public static bool ClosingOrClosed()
    {
        // No recorded instance counts as closed.
        if (instance == null)
            return true;
        return instance.closing;
    }

    public void End()
    {
        if (onClose_defaultCameraState)
        {
            // The two Zoom calls wrap an instant snap, zooming by 1 before the snap and by -1
            // after it.
            CameraLerp.instance.ChangeTargetToPlayer();
            CameraLerp.instance.DefaultState();
            CameraLerp.instance.Zoom(1f, true);
            CameraLerp.instance.InstantSnapToState();
            CameraLerp.instance.Zoom(-1f, true);
        }
        if (onClose_normalGameMode)
        {
            ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.normal);
        }

        // The action runs before BeginClose, so subscribers still see the dialog open.
        if (action != null)
            action();

        BeginClose();
    }
}
