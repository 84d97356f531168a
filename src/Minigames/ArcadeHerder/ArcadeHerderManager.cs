using UnityEngine;

namespace Minigames.ArcadeHerder
{
    /// <summary>
    /// The arcade's herder minigame; its high scores are kept under GetMinigameID().
    /// </summary>
    public class ArcadeHerderManager : MonoBehaviour
    {
        public static string GetMinigameID()
        {
            return "arcadeHerder";
        }
    }
}
