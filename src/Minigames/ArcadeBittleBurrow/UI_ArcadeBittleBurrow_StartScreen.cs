/*
 * Start screen of the burrowing minigame: starts menu music, opens and closes the how-to-play
 * overlay, and gates game start on an arcade token. The game itself starts only once the panel has
 * finished closing and is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Minigames.ArcadeBittleBurrow
{
    public class UI_ArcadeBittleBurrow_StartScreen : UI_Panel, IRecordInstance
    {
        [SerializeField] private GameObject howToPlay;
        public Button highscoreBtn;
        private bool mIsStartingGame;
        private bool mHowToPlayOpen;
        public static UI_ArcadeBittleBurrow_StartScreen instance;

        public void RecordInstance()
        {
            instance = this;

            ManagerSingleton<MusicManager>.I().TransitionToThisMusic(ArcadeBittleBurrowManager.instance.menuMusicA,
                0.5f, 1f, 0f);

            // The overlay is closed on every record, so the screen always opens without it.
            CloseHowToPlay();
        }


        private void Update()
        {
            if (mHowToPlayOpen)
            {
                // The cancel button only closes the overlay while it is open; at other times it is
                // left for other handlers.
                InputController.GetInputObjects(out var ic, out var p);

                if (ic.CancelBtn(p))
                    CloseHowToPlay();
            }
        }

        /// <summary>
        /// Blocks the quit menu while the overlay is open, so cancel only closes the overlay.
        /// </summary>
        public bool CanOpenQuitMenu()
        {
            return !mHowToPlayOpen;
        }

        public void OnStartBtn()
        {
            if (mIsStartingGame)
                return;

            // Without a token nothing changes and the button can be pressed again.
            if (!ArcadeMinigamesManager.TakeArcadeToken(1))
                return;

            mIsStartingGame = true;

            // Only starts the close; StartGame is called from OnPanelIsDestroyed.
            BeginClose();
        }

        public void OnHowToPlayBtn()
        {
            howToPlay.SetActive(true);
            mHowToPlayOpen = true;

            ManagerSingleton<UIManager>.I().SelectAButton(howToPlay.transform);
        }

        public void CloseHowToPlay()
        {
            howToPlay.SetActive(false);
            mHowToPlayOpen = false;
        }

        public void OnHighscoresBtn()
        {
            // The game-over panel created here reads IsPlaying as false, so it shows only the
            // high-score table.
            ManagerSingleton<UIManager>.I().GetPanel<UI_ArcadeBittleBurrow_GameOver>(null, 0);
        }

        public void BtnOnQuit()
        {
            ManagerSingleton<ArcadeMinigamesManager>.I().ExitMinigame();
        }

        public override void OnPanelIsDestroyed()
        {
            base.OnPanelIsDestroyed();

            if (mIsStartingGame)
            {
                // Runs after the close has finished, and only when the start button began it, so
                // closing any other way starts no game.
                ArcadeBittleBurrowManager.instance.StartGame();
            }

            mIsStartingGame = false;
        }
    }
}
