using UnityEngine;

namespace Minigames.ArcadeBittleBurrow
{
    /// <summary>
    /// The line at the top of the burrow minigame's view (it moves with the camera): a player who rises
    /// above it is out.
    /// </summary>
    public class ArcadeBittleBurrowKillPlane : MonoBehaviour
    {
        public static ArcadeBittleBurrowKillPlane instance;

        private void Awake()
        {
            instance = this;
        }
    }
}
