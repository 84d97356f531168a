/*
 * A selectable button that raises its serialized onClick event on a left mouse click or a submit
 * event, and only while the component is active and interactable. A submit also shows the Pressed
 * visual state. A coroutine then waits out the color fade duration in unscaled time and restores
 * whatever selection state the button holds by then.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using System.Collections;

[UnityEngine.AddComponentMenu("UI/Custom Nav Button", 30)]
public class CustomNavButton : CustomSelectable, IPointerClickHandler, ISubmitHandler
{
    [Serializable]
    public class ButtonClickedEvent : UnityEvent { }

    /// <summary>
    /// FormerlySerializedAs lets data saved under the name "onClick" keep loading into m_OnClick.
    /// </summary>
    [SerializeField, FormerlySerializedAs("onClick")]
    private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

    protected CustomNavButton()
    { }

    public ButtonClickedEvent onClick
    {
        get { return m_OnClick; }
        set { m_OnClick = value; }
    }

    private void Press()
    {
        if (!IsActive() || !IsInteractable())
            return;

        m_OnClick.Invoke();
    }

    // Trigger all registered callbacks.
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // Right and middle clicks are ignored, so only the left button can fire onClick.
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        Press();
    }

    public virtual void OnSubmit(BaseEventData eventData)
    {
        Press();

        // if we get set disabled during the press
        // don't run the coroutine.
        if (!IsActive() || !IsInteractable())
            return;

        // The Pressed look is applied without an instant transition, so it fades in over
        // colors.fadeDuration.
        DoStateTransition(SelectionState.Pressed, false);
        StartCoroutine(OnFinishSubmit());
    }

    private IEnumerator OnFinishSubmit()
    {
        var fadeTime = colors.fadeDuration;
        var elapsedTime = 0f;

        while (elapsedTime < fadeTime)
        {
            // Unscaled time lets the pressed state clear even while Time.timeScale is zero.
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }

        DoStateTransition(currentSelectionState, false);
    }
}
