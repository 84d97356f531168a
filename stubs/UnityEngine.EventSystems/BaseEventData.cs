// Stand-in for Unity's UI event data: what a handler is told about a pointer, a move or a submit. Plain holders;
// host/ and tests fill them in when they click or navigate.
namespace UnityEngine.EventSystems
{
    public enum MoveDirection { Left, Up, Right, Down, None }

    public class BaseEventData
    {
        /// <summary>The EventSystem the event belongs to (the selection a pointer press changes).</summary>
        internal readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public InputButton button = InputButton.Left;
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class AxisEventData : BaseEventData
    {
        public MoveDirection moveDir = MoveDirection.None;

        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    /// <summary>A UI object under the pointer, as EventSystem.RaycastAll reports it.</summary>
    public struct RaycastResult
    {
        public GameObject gameObject;
        public float distance;
    }
}
