// Stand-in for Unity's EventSystem: keeps the selected UI object and tells the old and the new one (their
// IDeselectHandler and ISelectHandler). No input module runs: host/ and tests send clicks, submits and moves with
// ExecuteEvents. No graphic is drawn, so RaycastAll finds nothing under the pointer.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_Enabled = new List<EventSystem>();

        [System.NonSerialized] GameObject m_Selected;
        [System.NonSerialized] bool m_Selecting;

        /// <summary>The first of the enabled EventSystems (one is enough for a scene).</summary>
        public static EventSystem current
        {
            get
            {
                s_Enabled.RemoveAll(e => e == null);
                return s_Enabled.Count > 0 ? s_Enabled[0] : null;
            }
        }

        public GameObject currentSelectedGameObject { get { return m_Selected; } }

        internal bool alreadySelecting { get { return m_Selecting; } }

        void OnEnable() { if (!s_Enabled.Contains(this)) s_Enabled.Add(this); }
        void OnDisable() { s_Enabled.Remove(this); }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        internal void SetSelectedGameObject(GameObject selected, BaseEventData eventData)
        {
            // A handler that selects again while the selection is changing is refused, so the two cannot loop.
            if (m_Selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            if (ReferenceEquals(selected, m_Selected) || (selected == null && m_Selected == null))
            {
                m_Selected = selected;
                return;
            }
            m_Selecting = true;
            try
            {
                ExecuteEvents.Execute(m_Selected, eventData, ExecuteEvents.deselectHandler);
                m_Selected = selected;
                ExecuteEvents.Execute(m_Selected, eventData, ExecuteEvents.selectHandler);
            }
            finally { m_Selecting = false; }
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }
    }
}
