// Stand-in for the input library's player: buttons and axes by action name or id, read from a state that host/
// and tests set with these setters:
//   SetButton(action, down[, controller])   a button held (1) or let go (0)
//   SetAxis(action, value[, controller])    an axis value, -1..1; GetButton is true above 0, negative buttons below
// The controller is the one the input comes from (default: the keyboard); its input counts while it is one of the
// player's controllers and enabled, and makes it the last active controller. An unknown action name throws.
// As a device is read at the start of a frame, a value set takes effect in the next frame that EngineLoop.Step
// runs: GetButton/GetAxis see it from that frame on, GetButtonDown/GetButtonUp only in that frame, and
// GetAxisRawPrev gives the value of the frame before.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public sealed class Player
    {
        sealed class ActionState
        {
            internal Controller source;
            float m_Base;
            readonly List<KeyValuePair<int, float>> m_Changes = new List<KeyValuePair<int, float>>();

            internal float ValueAt(int frame)
            {
                float value = m_Base;
                foreach (KeyValuePair<int, float> change in m_Changes)
                    if (change.Key <= frame) value = change.Value;
                return value;
            }

            internal void Set(float value, int fromFrame)
            {
                // Reads from now on look back one frame at most: older changes fold into the base.
                while (m_Changes.Count > 0 && m_Changes[0].Key <= fromFrame - 2)
                {
                    m_Base = m_Changes[0].Value;
                    m_Changes.RemoveAt(0);
                }
                if (m_Changes.Count > 0 && m_Changes[m_Changes.Count - 1].Key == fromFrame) m_Changes.RemoveAt(m_Changes.Count - 1);
                m_Changes.Add(new KeyValuePair<int, float>(fromFrame, value));
            }
        }

        readonly Dictionary<int, ActionState> m_States = new Dictionary<int, ActionState>();
        internal readonly List<Controller> m_Controllers = new List<Controller>();

        internal Player()
        {
            controllers = new ControllerSet(this);
        }

        public ControllerSet controllers { get; }

        public bool GetButton(string actionName) { return Value(Id(actionName), 0) > 0f; }
        public bool GetButton(int actionId) { return Value(actionId, 0) > 0f; }
        public bool GetButtonDown(string actionName) { return Down(Id(actionName)); }
        public bool GetButtonDown(int actionId) { return Down(actionId); }
        public bool GetButtonUp(string actionName)
        {
            int id = Id(actionName);
            return Value(id, 0) <= 0f && Value(id, 1) > 0f;
        }
        public float GetAxis(string actionName) { return Value(Id(actionName), 0); }
        public float GetAxis(int actionId) { return Value(actionId, 0); }
        public float GetAxisRaw(string actionName) { return Value(Id(actionName), 0); }
        public float GetAxisRawPrev(string actionName) { return Value(Id(actionName), 1); }
        public bool GetAnyButton() { return m_States.Keys.Any(id => Value(id, 0) > 0f); }
        public bool GetAnyNegativeButton() { return m_States.Keys.Any(id => Value(id, 0) < 0f); }

        public void SetButton(string actionName, bool down, Controller controller = null)
        {
            Set(actionName, down ? 1f : 0f, controller);
        }

        public void SetAxis(string actionName, float value, Controller controller = null)
        {
            Set(actionName, value, controller);
        }

        void Set(string actionName, float value, Controller controller)
        {
            InputAction action = ReInput.mapping.GetAction(actionName);
            if (action == null) throw new ArgumentException("No input action is named '" + actionName + "'.", nameof(actionName));
            ActionState state;
            if (!m_States.TryGetValue(action.id, out state)) m_States.Add(action.id, state = new ActionState());
            int now = Time.frameCount;
            if (state.source != null && state.ValueAt(now) != 0f)
            {
                // Held through this frame: its controller was active until now.
                state.source.m_LastActive = Time.unscaledTime;
                state.source.m_WasActive = true;
            }
            state.source = controller ?? controllers.Keyboard;
            if (state.source != null) state.source.m_LastUse = ReInput.NextUse();
            state.Set(value, now + 1);
        }

        static int Id(string actionName)
        {
            InputAction action = ReInput.mapping.GetAction(actionName);
            return action == null ? -1 : action.id;
        }

        float Value(int actionId, int framesAgo)
        {
            ActionState state;
            if (!m_States.TryGetValue(actionId, out state)) return 0f;
            Controller source = state.source;
            if (source != null && (!source.enabled || !m_Controllers.Contains(source))) return 0f;
            return state.ValueAt(Time.frameCount - framesAgo);
        }

        bool Down(int actionId)
        {
            return Value(actionId, 0) > 0f && Value(actionId, 1) <= 0f;
        }

        // Whether an input of this controller is held in this frame (enabled or not: it is in use either way).
        internal bool Holds(Controller controller)
        {
            if (!m_Controllers.Contains(controller)) return false;
            int now = Time.frameCount;
            return m_States.Values.Any(s => s.source == controller && s.ValueAt(now) != 0f);
        }

        public sealed class ControllerSet
        {
            readonly Player m_Player;

            internal ControllerSet(Player player)
            {
                m_Player = player;
            }

            public Keyboard Keyboard { get { return m_Player.m_Controllers.OfType<Keyboard>().FirstOrDefault(); } }
            public IList<Joystick> Joysticks { get { return m_Player.m_Controllers.OfType<Joystick>().ToList().AsReadOnly(); } }

            public Controller GetController(ControllerType controllerType, int controllerId)
            {
                return m_Player.m_Controllers.FirstOrDefault(c => c.type == controllerType && c.id == controllerId);
            }

            public Controller GetLastActiveController()
            {
                return LastActive(m_Player.m_Controllers);
            }

            public Controller GetLastActiveController(ControllerType controllerType)
            {
                return LastActive(m_Player.m_Controllers.Where(c => c.type == controllerType));
            }

            // The connected controller of that type and id joins the player (and leaves the others if asked).
            public void AddController<T>(int controllerId, bool removeFromOtherPlayers) where T : Controller
            {
                Controller controller = ReInput.controllers.GetController(TypeOf(typeof(T)), controllerId);
                if (controller == null) return;
                if (removeFromOtherPlayers)
                    foreach (Player other in ReInput.AllPlayers)
                        if (other != m_Player) other.m_Controllers.Remove(controller);
                if (!m_Player.m_Controllers.Contains(controller)) m_Player.m_Controllers.Add(controller);
            }

            static ControllerType TypeOf(Type type)
            {
                if (type == typeof(Keyboard)) return ControllerType.Keyboard;
                if (type == typeof(Mouse)) return ControllerType.Mouse;
                return ControllerType.Joystick;
            }

            // The one used most recently: held now beats any past use; a tie goes to the one set last.
            static Controller LastActive(IEnumerable<Controller> candidates)
            {
                Controller best = null;
                float bestTime = 0f;
                foreach (Controller c in candidates)
                {
                    bool held = ReInput.IsHeld(c);
                    if (!held && !c.m_WasActive) continue;
                    float time = held ? Time.unscaledTime : c.m_LastActive;
                    if (best == null || time > bestTime || (time == bestTime && c.m_LastUse > best.m_LastUse))
                    {
                        best = c;
                        bestTime = time;
                    }
                }
                return best;
            }
        }
    }
}
