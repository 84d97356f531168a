using UnityEngine;

namespace Minigames.ArcadeWeave
{
    /// <summary>
    /// The arcade's weave minigame; its high scores are kept under GetMinigameID().
    /// </summary>
    public class ArcadeWeaveManager : MonoBehaviour
    {
        public static string GetMinigameID()
        {
            return "arcadeWeave";
        }
    }
}
