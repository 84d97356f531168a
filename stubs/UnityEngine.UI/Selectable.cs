// Stand-in for Unity's Selectable: a UI control that can be interactable and selected. The selection is kept by the
// EventSystem (Select, a pointer press); the state (normal, highlighted, pressed, selected, disabled) follows the
// pointer and selection events; moves go to the control set in navigation, or the nearest one in that direction.
// The colour tint of a state is not drawn.
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Lacks Unity's selectedColor and colorMultiplier.
    /// </summary>
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
        public float fadeDuration;
    }

    /// <summary>
    /// Lacks Unity's wrapAround setting.
    /// </summary>
    [Serializable]
    public struct Navigation
    {
        public enum Mode { None, Horizontal, Vertical, Automatic, Explicit }

        public Mode mode;
        public Selectable selectOnUp;
        public Selectable selectOnDown;
        public Selectable selectOnLeft;
        public Selectable selectOnRight;
    }

    public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler,
        IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        /// <summary>
        /// A plain field: setting it runs no state transition and keeps the selection. Unity's
        /// interactable setter, by contrast, deselects a selected control and updates its state.
        /// </summary>
        public bool interactable = true;
        public Navigation navigation = new Navigation { mode = Navigation.Mode.Automatic };
        /// <summary>
        /// Every state is white here, with disabled at half alpha; Unity's defaults are grey for
        /// highlighted, pressed and disabled.
        /// </summary>
        public ColorBlock colors = new ColorBlock
        {
            normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white,
            disabledColor = new Color(1f, 1f, 1f, 0.5f), fadeDuration = 0.1f
        };

        /// <summary>
        /// Nothing here clears these flags when the control is disabled, unlike Unity, which clears
        /// its pointer and selection state then.
        /// </summary>
        [NonSerialized] bool m_PointerInside;
        [NonSerialized] bool m_PointerDown;
        [NonSerialized] bool m_Selected;

        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable()) return SelectionState.Disabled;
                if (m_PointerDown) return SelectionState.Pressed;
                if (m_Selected) return SelectionState.Selected;
                if (m_PointerInside) return SelectionState.Highlighted;
                return SelectionState.Normal;
            }
        }

        /// <summary>
        /// Checks only the flag; Unity also needs every parent CanvasGroup to allow interaction.
        /// </summary>
        public virtual bool IsInteractable() { return interactable; }

        /// <summary>Shows a state; nothing is drawn, so the stand-in only lets subclasses hook in.</summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant) { }

        public virtual void Select()
        {
            EventSystem es = EventSystem.current;
            if (es != null && !es.alreadySelecting) es.SetSelectedGameObject(gameObject);
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            m_Selected = true;
            DoStateTransition(currentSelectionState, false);
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            m_Selected = false;
            DoStateTransition(currentSelectionState, false);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            // A press selects the control, in the event's EventSystem.
            EventSystem es = eventData.m_EventSystem != null ? eventData.m_EventSystem : EventSystem.current;
            if (IsInteractable() && navigation.mode != Navigation.Mode.None && es != null) es.SetSelectedGameObject(gameObject, eventData);
            m_PointerDown = true;
            DoStateTransition(currentSelectionState, false);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_PointerDown = false;
            DoStateTransition(currentSelectionState, false);
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            m_PointerInside = true;
            DoStateTransition(currentSelectionState, false);
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            m_PointerInside = false;
            DoStateTransition(currentSelectionState, false);
        }

        public virtual void OnMove(AxisEventData eventData)
        {
            Selectable next = FindSelectable(eventData.moveDir);
            if (next != null && next.IsActive())
            {
                EventSystem es = eventData.m_EventSystem != null ? eventData.m_EventSystem : EventSystem.current;
                if (es != null) es.SetSelectedGameObject(next.gameObject, eventData);
            }
        }

        Selectable FindSelectable(MoveDirection dir)
        {
            bool horizontal = dir == MoveDirection.Left || dir == MoveDirection.Right;
            switch (navigation.mode)
            {
                case Navigation.Mode.None:
                    return null;
                case Navigation.Mode.Explicit:
                    return dir == MoveDirection.Up ? navigation.selectOnUp : dir == MoveDirection.Down ? navigation.selectOnDown
                        : dir == MoveDirection.Left ? navigation.selectOnLeft : dir == MoveDirection.Right ? navigation.selectOnRight : null;
                case Navigation.Mode.Horizontal:
                    if (!horizontal) return null;
                    break;
                case Navigation.Mode.Vertical:
                    if (horizontal || dir == MoveDirection.None) return null;
                    break;
            }
            if (dir == MoveDirection.None) return null;
            Vector3 local = dir == MoveDirection.Up ? Vector3.up : dir == MoveDirection.Down ? Vector3.down
                : dir == MoveDirection.Left ? Vector3.left : Vector3.right;
            Vector3 along = transform.rotation * local;
            Vector3 from = transform.position;
            // The nearest control ahead wins; one off to the side counts as farther (distance squared over the part
            // of it that lies ahead).
            Selectable best = null;
            float bestScore = float.MaxValue;
            foreach (Selectable s in FindObjectsOfType<Selectable>().Where(s => s != this && s.IsActive() && s.IsInteractable()
                && s.navigation.mode != Navigation.Mode.None))
            {
                // Measures from this control's centre; Unity starts from the edge of its
                // RectTransform that faces the move and aims at the other controls' rect centres.
                Vector3 offset = s.transform.position - from;
                float ahead = Vector3.Dot(along, offset);
                if (ahead <= 0f) continue;
                float score = offset.sqrMagnitude / ahead;
                if (score < bestScore) { bestScore = score; best = s; }
            }
            return best;
        }
    }
}
