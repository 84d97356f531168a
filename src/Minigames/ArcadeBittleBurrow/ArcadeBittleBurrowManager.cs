/*
 * Runs one burrow run at a time. StartGame resets the counters, returns the camera to where it
 * stood at Start, spawns the player and sets IsPlaying. While IsPlaying is set, Update adds up
 * play time and depth, and the camera scrolls by the same GetGameSpeed, so the score is the
 * distance scrolled. GameOver checks the score against the player's earlier entries, records it,
 * removes the player and HUD, and opens the game-over panel before clearing IsPlaying.
 */
using UnityEngine;

namespace Minigames.ArcadeBittleBurrow
{
    /// <summary>
    /// Runs the burrow minigame: the player digs down a shaft that the camera scrolls down ever faster; the
    /// depth reached is the score, and rising above the kill plane at the top of the view ends the run.
    /// </summary>
    public class ArcadeBittleBurrowManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. The camera, the HUD and ArcadeMinigamesManager reach the manager through
        /// it, and the last one to wake wins.
        /// </summary>
        public static ArcadeBittleBurrowManager instance;

        public AudioClip menuMusicA;
        public RenderTexture RenderText;
        public ArcadeBittleBurrowPlayer playerPrefab;
        public Transform playerSpawn;

        public float startSpeed = 4f;
        public float speedGainPerSecond = 0.1f;
        public float maxSpeed = 14f;

        public bool IsPlaying { get; private set; }

        private float mPlayTime;
        /// <summary>
        /// Distance scrolled so far; whole units of it make the score.
        /// </summary>
        private float mDepth;
        private int mScore;
        private bool mNewBest;
        private Vector3 mCameraStart;

        public static string GetMinigameID()
        {
            return "arcadeBittleBurrow";
        }

        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            // Start runs after every Awake in the scene, so the camera's instance is already set.
            // The position is kept so each new run starts the camera back at the top.
            mCameraStart = ArcadeBittleBurrowCamera.instance.transform.position;
        }

        private void Update()
        {
            if (IsPlaying)
            {
                mPlayTime += Time.deltaTime;
                mDepth += GetGameSpeed() * Time.deltaTime;
                // A depth of 7.9 gives a score of 7. The HUD is updated only when the whole number
                // changes, not every frame.
                int score = Mathf.FloorToInt(mDepth);
                if (score != mScore)
                {
                    mScore = score;
                    if (UI_ArcadeBittleBurrow_Game.instance != null)
                    {
                        UI_ArcadeBittleBurrow_Game.instance.UpdateScore(mScore);
                    }
                }
            }

            InputController.GetInputObjects(out InputController input, out Rewired.Player player);
            // This runs whether or not a run is going, so the quit panel can be opened from the
            // start screen too. The instance check keeps a second quit panel from opening.
            if (input.PauseBtn(player) && UI_QuitMinigame.instance == null
                && (UI_ArcadeBittleBurrow_StartScreen.instance == null || UI_ArcadeBittleBurrow_StartScreen.instance.CanOpenQuitMenu()))
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_QuitMinigame>();
            }
        }

        /// <summary>
        /// The speed the shaft scrolls at: it grows with the time played, up to maxSpeed.
        /// </summary>
        public float GetGameSpeed()
        {
            // With startSpeed 4 and a gain of 0.1, the speed is 7 after 30 seconds and reaches the
            // cap of 14 after 100 seconds.
            return Mathf.Min(startSpeed + speedGainPerSecond * mPlayTime, maxSpeed);
        }

        public int GetScore()
        {
            return mScore;
        }

        public ArcadeHighScoreContext[] GetHighScores()
        {
            return ManagerSingleton<ArcadeMinigamesManager>.I().GetHighScores(GetMinigameID());
        }

        /// <summary>
        /// Whether the run that ended beat every score the player had set before.
        /// </summary>
        public bool IsPlayersBestScore()
        {
            // False until a run ends; StartGame resets it.
            return mNewBest;
        }

        public void ShowStartScreen()
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ArcadeBittleBurrow_StartScreen>();
        }

        public void StartGame()
        {
            mPlayTime = 0f;
            mDepth = 0f;
            mScore = 0;
            mNewBest = false;
            ArcadeBittleBurrowCamera.instance.transform.position = mCameraStart;
            Instantiate(playerPrefab, playerSpawn.position, Quaternion.identity);
            IsPlaying = true;

            UI_ArcadeBittleBurrow_Game hud = ManagerSingleton<UIManager>.I().GetPanel<UI_ArcadeBittleBurrow_Game>();
            hud.UpdateScore(mScore);
            hud.OnStartGame();
        }

        public void GameOver()
        {
            // A second call after the run has ended returns here, so the score is not recorded
            // twice.
            if (!IsPlaying)
            {
                return;
            }
            // Starting at -1 makes any score, even 0, a new best when the player has no earlier
            // entry. With earlier scores of 12 and 20, a score of 20 is not a new best.
            int best = -1;
            foreach (ArcadeHighScoreContext entry in GetHighScores())
            {
                if (entry.isPlayerScore && entry.score > best)
                {
                    best = entry.score;
                }
            }
            // Worked out before AddHighScore, so the new entry is not compared with itself.
            mNewBest = mScore > best;
            ManagerSingleton<ArcadeMinigamesManager>.I().AddHighScore(GetMinigameID(), ManagerSingleton<InventoryManager>.I().PlayerName, mScore, true);

            if (ArcadeBittleBurrowPlayer.instance != null)
            {
                Destroy(ArcadeBittleBurrowPlayer.instance.gameObject);
            }
            if (UI_ArcadeBittleBurrow_Game.instance != null)
            {
                UI_ArcadeBittleBurrow_Game.instance.DisableGameHUD();
            }

            // The game-over panel reads IsPlaying as it wakes, to show this run's score.
            ManagerSingleton<UIManager>.I().GetPanel<UI_ArcadeBittleBurrow_GameOver>(null, 0);
            IsPlaying = false;
        }
    }
}
