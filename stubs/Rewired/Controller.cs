// Stand-in for the input library's controllers (keyboard, mouse, joysticks): an id, a type, an enabled switch and
// the time it was last used. A keyboard and a mouse are always there; joysticks come and go through
// ReInput.controllers.AddJoystick/RemoveJoystick (host/ and tests).
using Rewired.ControllerExtensions;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType
    {
        Keyboard,
        Mouse,
        Joystick
    }

    public enum AxisRange
    {
        Full,
        Positive,
        Negative
    }

    public struct ControllerIdentifier
    {
        internal readonly ControllerType m_Type;
        internal readonly int m_Id;

        internal ControllerIdentifier(ControllerType type, int id)
        {
            m_Type = type;
            m_Id = id;
        }
    }

    public abstract class Controller
    {
        internal readonly string m_Name;
        readonly ControllerExtension m_Extension;
        internal float m_LastActive;
        internal bool m_WasActive;
        internal int m_LastUse;

        internal Controller(ControllerType type, int id, string name, ControllerExtension extension)
        {
            this.type = type;
            this.id = id;
            m_Name = name;
            m_Extension = extension;
        }

        public int id { get; }
        public ControllerType type { get; }
        public bool enabled { get; set; } = true;
        public ControllerIdentifier identifier { get { return new ControllerIdentifier(type, id); } }

        // Now while one of its inputs is held, else the time of the last frame one was.
        public float GetLastTimeActive()
        {
            return ReInput.IsHeld(this) ? Time.unscaledTime : m_LastActive;
        }

        public T GetExtension<T>() where T : ControllerExtension
        {
            return m_Extension as T;
        }
    }

    public sealed class Keyboard : Controller
    {
        internal Keyboard() : base(ControllerType.Keyboard, 0, "Keyboard", null) { }
    }

    public sealed class Mouse : Controller
    {
        internal Mouse() : base(ControllerType.Mouse, 0, "Mouse", null) { }
    }

    public sealed class Joystick : Controller
    {
        internal Joystick(int id, string name, ControllerExtension extension) : base(ControllerType.Joystick, id, name, extension) { }
    }

    public sealed class ControllerStatusChangedEventArgs
    {
        internal ControllerStatusChangedEventArgs(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }
}
