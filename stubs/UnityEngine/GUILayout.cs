// Stand-in for Unity's immediate-mode GUILayout: there is no GUI pass, so nothing is drawn and no button is clicked.
namespace UnityEngine
{
    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
    }
}
