// Stand-in for Unity's Application: a running player on a PC; its data folder is set by GAME_DATA_DIR.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool IsPlaying(Object obj) { return true; }

        /// <summary>Asked before the player quits; a handler that returns false keeps it running.</summary>
        public static event Func<bool> wantsToQuit;

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "unity-game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }
}
