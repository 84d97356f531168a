// Stand-in for Unity's Input, KeyCode, Cursor and CursorLockMode: no device is read. host/ and tests set the state
// through these members, which are there for them only:
//   Input.SetKey(KeyCode key, bool down)       holds a key down or lets it go
//   Input.SetMouseButton(int button, bool down) the same for mouse button 0 (left), 1 (right) or 2 (middle)
//   Input.SetMousePosition(Vector3 position)   the pointer, in screen pixels
// GetKey/GetMouseButton read the held state at once; GetKeyDown/GetMouseButtonDown are true from the press until the
// end of the frame in which the game first ran with it (EngineLoop.Step), so a press is seen "down" in one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        LeftAlt,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeysLastFrame = new HashSet<KeyCode>();
        static readonly bool[] s_Buttons = new bool[3];
        static readonly bool[] s_ButtonsLastFrame = new bool[3];

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_KeysLastFrame.Contains(key); }
        public static bool GetMouseButton(int button) { return Held(s_Buttons, button); }
        public static bool GetMouseButtonDown(int button) { return Held(s_Buttons, button) && !Held(s_ButtonsLastFrame, button); }

        static bool Held(bool[] buttons, int button) { return button >= 0 && button < buttons.Length && buttons[button]; }

        // host/ and tests: the input device's stand-in.
        public static void SetKey(KeyCode key, bool down) { if (down) s_Keys.Add(key); else s_Keys.Remove(key); }
        public static void SetMouseButton(int button, bool down) { s_Buttons[button] = down; }
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        /// <summary>Called by the frame loop when a frame ends: what is held now is no longer "down".</summary>
        internal static void EndFrame()
        {
            s_KeysLastFrame.Clear();
            s_KeysLastFrame.UnionWith(s_Keys);
            s_Buttons.CopyTo(s_ButtonsLastFrame, 0);
        }

        internal static void Reset()
        {
            s_Keys.Clear();
            s_KeysLastFrame.Clear();
            for (int i = 0; i < s_Buttons.Length; i++) s_Buttons[i] = s_ButtonsLastFrame[i] = false;
            mousePosition = Vector3.zero;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    /// <summary>The pointer's look: held, shown nowhere.</summary>
    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
    }
}
