// Stand-in for the platform layer's IPlatform and its PC platform: no user accounts; quitting is allowed
// and goes through Application.Quit().
using UnityEngine;

namespace SoldeNix.PlatformServices
{
    public interface IPlatform
    {
        bool SupportsUsers { get; }
        bool SupportsQuit { get; }
        void Quit();
    }

    public class PCPlatform : IPlatform
    {
        public bool SupportsUsers { get { return false; } }
        public bool SupportsQuit { get { return true; } }

        public void Quit()
        {
            Application.Quit();
        }
    }
}
