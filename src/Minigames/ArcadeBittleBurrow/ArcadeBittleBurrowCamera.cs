using UnityEngine;

namespace Minigames.ArcadeBittleBurrow
{
    /// <summary>
    /// The burrow minigame's camera: during a run it scrolls down the shaft at the game speed.
    /// </summary>
    public class ArcadeBittleBurrowCamera : MonoBehaviour
    {
        public static ArcadeBittleBurrowCamera instance;

        private void Awake()
        {
            instance = this;
        }

        private void Update()
        {
            if (ArcadeBittleBurrowManager.instance != null && ArcadeBittleBurrowManager.instance.IsPlaying)
            {
                transform.position += Vector3.down * ArcadeBittleBurrowManager.instance.GetGameSpeed() * Time.deltaTime;
            }
        }
    }
}
