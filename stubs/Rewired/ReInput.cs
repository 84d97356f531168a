// Stand-in for the input library's entry point: the players, the controllers, the action table and the clock.
// The input device's stand-in: the members that host/ and tests call to give input:
//   player.SetButton(action, down[, controller]) / player.SetAxis(action, value[, controller])  (Player.cs)
//   ReInput.controllers.AddJoystick(name[, extension]) -> Joystick, ReInput.controllers.RemoveJoystick(joystick)
// A keyboard and a mouse are connected; no joystick is until one is added. Player 0 has the keyboard, the mouse
// and every joystick connected. Adding or removing a joystick raises ControllerConnectedEvent or
// ControllerDisconnectedEvent. EngineLoop.Reset() starts a fresh session: players, joysticks, held input and
// event handlers are forgotten (the session is marked by a hidden "Input Manager" object in the scene).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        sealed class Session
        {
            internal readonly Dictionary<int, Player> players = new Dictionary<int, Player>();
            internal readonly List<Joystick> joysticks = new List<Joystick>();
            internal readonly Keyboard keyboard = new Keyboard();
            internal readonly Mouse mouse = new Mouse();
            internal int nextJoystickId;
            internal int uses;
            internal Action<ControllerStatusChangedEventArgs> connected;
            internal Action<ControllerStatusChangedEventArgs> disconnected;
        }

        static GameObject s_Anchor;
        static Session s_Session;

        static Session Current
        {
            get
            {
                if (!s_Anchor)
                {
                    s_Anchor = new GameObject("Input Manager");
                    UnityEngine.Object.DontDestroyOnLoad(s_Anchor);
                    s_Session = new Session();
                    Player first = new Player();
                    first.m_Controllers.Add(s_Session.keyboard);
                    first.m_Controllers.Add(s_Session.mouse);
                    s_Session.players.Add(0, first);
                }
                return s_Session;
            }
        }

        public static PlayerList players { get; } = new PlayerList();
        public static ControllerList controllers { get; } = new ControllerList();
        public static ActionMapping mapping { get; } = new ActionMapping();
        public static Clock time { get; } = new Clock();

        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent
        {
            add { Current.connected += value; }
            remove { Current.connected -= value; }
        }

        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent
        {
            add { Current.disconnected += value; }
            remove { Current.disconnected -= value; }
        }

        internal static IEnumerable<Player> AllPlayers { get { return Current.players.Values; } }
        internal static int NextUse() { return ++Current.uses; }
        internal static Keyboard SessionKeyboard { get { return Current.keyboard; } }

        internal static bool IsHeld(Controller controller)
        {
            return AllPlayers.Any(p => p.Holds(controller));
        }

        public sealed class PlayerList
        {
            internal PlayerList() { }

            // Players other than 0 are made on first request, with no controllers.
            public Player GetPlayer(int playerId)
            {
                if (playerId < 0) return null;
                Session s = Current;
                Player player;
                if (!s.players.TryGetValue(playerId, out player))
                {
                    player = new Player();
                    s.players.Add(playerId, player);
                }
                return player;
            }
        }

        public sealed class ControllerList
        {
            internal ControllerList() { }

            public IList<Joystick> Joysticks { get { return Current.joysticks.AsReadOnly(); } }
            public int joystickCount { get { return Current.joysticks.Count; } }

            public Controller GetController(ControllerType controllerType, int controllerId)
            {
                Session s = Current;
                switch (controllerType)
                {
                    case ControllerType.Keyboard: return controllerId == s.keyboard.id ? s.keyboard : null;
                    case ControllerType.Mouse: return controllerId == s.mouse.id ? s.mouse : null;
                    default: return s.joysticks.FirstOrDefault(j => j.id == controllerId);
                }
            }

            public Controller GetController(ControllerIdentifier controllerIdentifier)
            {
                return GetController(controllerIdentifier.m_Type, controllerIdentifier.m_Id);
            }

            // host/ and tests: connects a joystick (ids count up from 0), hands it to player 0, raises the event.
            public Joystick AddJoystick(string name, ControllerExtensions.ControllerExtension extension = null)
            {
                Session s = Current;
                Joystick joystick = new Joystick(s.nextJoystickId++, name, extension);
                s.joysticks.Add(joystick);
                s.players[0].m_Controllers.Add(joystick);
                s.connected?.Invoke(new ControllerStatusChangedEventArgs(name));
                return joystick;
            }

            // host/ and tests: disconnects a joystick; its players lose it, and with it its held input.
            public void RemoveJoystick(Joystick joystick)
            {
                Session s = Current;
                if (!s.joysticks.Remove(joystick)) return;
                foreach (Player p in s.players.Values) p.m_Controllers.Remove(joystick);
                s.disconnected?.Invoke(new ControllerStatusChangedEventArgs(joystick.m_Name));
            }
        }

        public sealed class ActionMapping
        {
            internal ActionMapping() { }

            public InputAction GetAction(string actionName)
            {
                return InputAction.All.FirstOrDefault(a => a.name == actionName);
            }

            internal InputAction GetAction(int actionId)
            {
                return InputAction.All.FirstOrDefault(a => a.id == actionId);
            }
        }

        public sealed class Clock
        {
            internal Clock() { }

            public float unscaledTime { get { return Time.unscaledTime; } }
        }
    }
}
