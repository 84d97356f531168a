/*
 * A Unity Button that can also fire onHeldClick after the confirm input or pointer has been held
 * for requiredHoldTime. It optionally drives a fill image during the later part of the hold.
 * Pointer events set the held flag, and while the button is selected Update polls confirm down and
 * up through InputController. A completed hold sets finishedHold so that the following release or
 * click does not also fire onClick. onButtonPressed and onButtonReleased report the start and end
 * of each press.
 */
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable, AddComponentMenu("UI/HoldableButton")]
public class HoldButton : Button
{
    [SerializeField]
    public ButtonClickedEvent onHeldClick = new ButtonClickedEvent();

    public ButtonClickedEvent onButtonPressed = new ButtonClickedEvent();
    public ButtonClickedEvent onButtonReleased = new ButtonClickedEvent();

    public float requiredHoldTime;
    [Range(0, 1)]
    public float fractionTimeUntilFill;

    public SlicedFilledImage filledImage;

    private bool selectionDown;
    private bool isSelected;
    private float selectionTimer;
    private bool finishedHold;

    /// <summary>
    /// Submit is left empty because confirm presses are read directly in Update, where they can
    /// turn into either a click or a hold.
    /// </summary>
    public override void OnSubmit(BaseEventData eventData) { }
    public override void OnMove(AxisEventData eventData)
    {
        // Navigation is blocked while the button is held, so the hold cannot be carried onto
        // another selectable.
        if (selectionDown) return;
        base.OnMove(eventData);
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        selectionDown = true;
        onButtonPressed.Invoke();
        base.OnPointerDown(eventData);
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        ResetHold();
        onButtonReleased.Invoke();
        base.OnPointerUp(eventData);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Swallows the one click that follows a completed hold, then clears the flag so later
        // clicks work normally.
        if (finishedHold)
        {
            finishedHold = false;
            return;
        }
        base.OnPointerClick(eventData);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        isSelected = true;
        base.OnSelect(eventData);
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        isSelected = false;
        base.OnDeselect(eventData);
    }

    public void Update()
    {
        // Application.IsPlaying guards against running in the editor outside play mode. Only the
        // selected button polls the confirm input.
        if (Application.IsPlaying(this))
        {
            if (!isSelected) return;

            InputController controller;
            Rewired.Player player;
            InputController.GetInputObjects(out controller, out player);

            if (controller.ConfirmBtnDown(player))
            {
                selectionDown = true;
                if (this.IsInteractable() && this.IsActive())
                {
                    DoStateTransition(SelectionState.Pressed, false);
                    onButtonPressed.Invoke();
                }
            }

            if (controller.ConfirmBtnUp(player))
            {
                // A confirm release fires onClick only if no hold completed. Otherwise it just
                // clears finishedHold.
                if (!finishedHold && this.IsInteractable() && this.IsActive())
                {
                    onClick.Invoke();
                }
                else
                {
                    finishedHold = false;
                }

                ResetHold();
                if (this.IsInteractable() && this.IsActive())
                {
                    DoStateTransition(SelectionState.Normal, false);
                    onButtonReleased.Invoke();
                }
            }

            // GetPersistentEventCount counts only listeners set in the inspector, so a hold is
            // timed only when onHeldClick has at least one of those.
            if (selectionDown && onHeldClick.GetPersistentEventCount() > 0 && this.IsInteractable())
            {
                selectionTimer += Time.unscaledDeltaTime;

                float fillStartTime = requiredHoldTime * fractionTimeUntilFill;
                if (selectionTimer >= fillStartTime)
                {
                    // Example: requiredHoldTime 2 and fractionTimeUntilFill 0.25 make filling
                    // start at 0.5 s. At 1.25 s the fill is 0.75 / 1.5 = 0.5.
                    float fractionToFill = (selectionTimer - fillStartTime) / (requiredHoldTime - fillStartTime);
                    if (filledImage != null)
                    {
                        filledImage.fillAmount = Mathf.Clamp01(fractionToFill);
                    }
                }

                if (selectionTimer >= requiredHoldTime)
                {
                    onHeldClick.Invoke();
                    ResetHold();
                    // Set after ResetHold so the release that ends this press skips onClick.
                    finishedHold = true;
                }
            }
        }
    }

    /// <summary>
    /// Clears the timer and held flag. Passing false keeps the fill image showing its current
    /// amount.
    /// </summary>
    public void ResetHold(bool resetFill = true)
    {
        selectionTimer = 0;
        selectionDown = false;
        if (resetFill && filledImage != null)
        {
            filledImage.fillAmount = 0;
        }
    }
}
