// Stand-in for Unity's Application: a running player on a PC; its data folder is set by GAME_DATA_DIR. Quit asks the
// wantsToQuit handlers, then raises quitting; the process itself is host/'s to end.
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

        /// <summary>Raised when the player quits (host/ listens and stops its frame loop).</summary>
        public static event Action quitting;

        /// <summary>Asks every wantsToQuit handler; unless one of them answers false, raises quitting.</summary>
        public static void Quit()
        {
            bool quit = true;
            if (wantsToQuit != null)
                foreach (Func<bool> handler in wantsToQuit.GetInvocationList()) quit &= handler();
            if (quit) quitting?.Invoke();
        }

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
