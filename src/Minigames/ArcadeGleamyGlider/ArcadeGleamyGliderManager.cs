using UnityEngine;

namespace Minigames.ArcadeGleamyGlider
{
    /// <summary>
    /// The arcade's gleamy glider minigame; its high scores are kept under GetMinigameID().
    /// </summary>
    public class ArcadeGleamyGliderManager : MonoBehaviour
    {
        public static string GetMinigameID()
        {
            return "arcadeGleamyGlider";
        }
    }
}
