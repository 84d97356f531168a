/*
 * Game-over panel that also serves as the plain high-score view. Awake records whether a game was
 * running and whether its score is the player's best. Start then fills the high-score table and,
 * after a game, shows the title and score, switches music and blocks Continue for 1.5 seconds.
 * Continue closes the panel and returns to the start screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Minigames.ArcadeBittleBurrow
{
    public class UI_ArcadeBittleBurrow_GameOver : UI_Panel, IRecordInstance
    {
        [SerializeField] private TMP_Text txtScore;
        [SerializeField] private TMP_Text txtScoreBg;
        [SerializeField] private Button btnContine;
        [SerializeField] private GameObject newBestLabel;
        [SerializeField] private GameObject gameOverTitle;
        [SerializeField] private UI_ArcadeHighScoreRenderer highscore;
        private bool mRestarting;
        public static UI_ArcadeBittleBurrow_GameOver instance;
        /// <summary>
        /// Read in Awake, before Start runs, so the panel's mode is fixed by the manager's state at
        /// creation; opened from the start screen this is false.
        /// </summary>
        private bool mWasPlaying;
        private bool mNewBest;

        public void RecordInstance()
        {
            instance = this;
        }

        private void Awake()
        {
            btnContine.onClick.AddListener(OnContinueBtn);
            mWasPlaying = ArcadeBittleBurrowManager.instance.IsPlaying;
            mNewBest = ArcadeBittleBurrowManager.instance.IsPlayersBestScore();
        }

        private IEnumerator Start()
        {
            var hi = ArcadeBittleBurrowManager.instance.GetHighScores();
            highscore.Init(hi);

            if (mWasPlaying)
            {
                gameOverTitle.SetActive(true);
                newBestLabel.SetActive(mNewBest);
                txtScoreBg.transform.parent.gameObject.SetActive(true);
                txtScore.text = string.Format("score: {0}", ArcadeBittleBurrowManager.instance.GetScore());
                txtScoreBg.text = txtScore.text;

                StartCoroutine(SwitchMusic());

                btnContine.interactable = false;

                // Real-time wait, so the delay does not depend on Time.timeScale.
                yield return new WaitForSecondsRealtime(1.5f);

                btnContine.interactable = true;
            }
            else
            {
                gameOverTitle.SetActive(false);
                txtScoreBg.transform.parent.gameObject.SetActive(false);
                newBestLabel.SetActive(false);
            }

            btnContine.Select();
        }

        private IEnumerator SwitchMusic()
        {
            ManagerSingleton<MusicManager>.I().LostBattlePitchAndMusic(3f, false);

            yield return new WaitForSecondsRealtime(3f);

            // A new game that started during the 3-second wait keeps its own music.
            if (ArcadeBittleBurrowManager.instance.IsPlaying)
                yield break;
            
            ManagerSingleton<MusicManager>.I().TransitionToThisMusic(ArcadeBittleBurrowManager.instance.menuMusicA,
                .5f, 1f, 0f);
        }

        private void OnContinueBtn()
        {
            // Stops repeated clicks during the close from opening the start screen more than once.
            if (mRestarting)
                return;

            mRestarting = true;

            BeginClose();

            ArcadeBittleBurrowManager.instance.ShowStartScreen();
        }

        public override void OnPanelIsDestroyed()
        {
            base.OnPanelIsDestroyed();

            // Stops SwitchMusic, so the menu music is not started after the panel is gone.
            StopAllCoroutines();
        }
    }
}
