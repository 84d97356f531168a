// Stand-in for Unity's Screen, Resolution, FullScreenMode and QualitySettings: a PC window whose size host/ and
// tests may set (default 1920x1080, on a 1920x1080 monitor); SetResolution and the full-screen settings hold
// what they are given. The quality levels are the project's table of PC levels.
using System;

namespace UnityEngine
{
    public enum FullScreenMode { FullScreenWindow, Windowed }

    [Serializable]
    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        static FullScreenMode s_Mode = FullScreenMode.FullScreenWindow;

        /// <summary>The window's size; host/ and tests may set it.</summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;

        /// <summary>The monitor's own resolution; host/ and tests may set it.</summary>
        public static Resolution currentResolution { get; set; } = new Resolution { width = 1920, height = 1080 };

        public static bool fullScreen
        {
            get { return s_Mode != FullScreenMode.Windowed; }
            set
            {
                if (value != fullScreen) s_Mode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
            }
        }

        public static FullScreenMode fullScreenMode { get { return s_Mode; } set { s_Mode = value; } }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            s_Mode = fullscreenMode;
        }

        internal static void Reset()
        {
            SetResolution(1920, 1080, FullScreenMode.FullScreenWindow);
            currentResolution = new Resolution { width = 1920, height = 1080 };
        }
    }

    public static class QualitySettings
    {
        static readonly string[] s_Names = { "pc_fastest", "pc_fast", "pc_simple", "pc_good", "pc_beautiful", "pc_fantastic" };
        const int DefaultLevel = 4;
        static int s_Level = DefaultLevel;

        public static string[] names { get { return (string[])s_Names.Clone(); } }

        public static int GetQualityLevel() { return s_Level; }

        /// <summary>A level outside the table is ignored.</summary>
        public static void SetQualityLevel(int index)
        {
            if (index >= 0 && index < s_Names.Length) s_Level = index;
        }

        internal static void Reset() { s_Level = DefaultLevel; }
    }
}
