/*
 * Shows the game's render texture in the HUD with the score text, hidden until a game starts.
 */
using TMPro;

namespace Minigames.ArcadeBittleBurrow
{
    public class UI_ArcadeBittleBurrow_Game : UI_Panel, IRecordInstance
    {
        [UnityEngine.SerializeField] private UnityEngine.UI.RawImage gameRenderer;
        public TMP_Text txtScore;
        public TMP_Text txtScoreBg1;
        /// <summary>
        /// Hidden or shown only through its alpha, so the panel stays alive and keeps receiving
        /// score updates.
        /// </summary>
        public UnityEngine.CanvasGroup canvasGroup;
        public static UI_ArcadeBittleBurrow_Game instance;

        public void RecordInstance()
        {
            instance = this;
            DisableGameHUD();

            // The manager's render texture must exist before this panel records itself.
            gameRenderer.texture = ArcadeBittleBurrowManager.instance.RenderText;
        }

        public void DisableGameHUD()
        {
            canvasGroup.alpha = 0f;
        }

        public void OnStartGame()
        {
            canvasGroup.alpha = 1f;
        }

        public void UpdateScore(int score)
        {
            txtScore.text = string.Format("score: {0}", score);
            // Both labels get the same text; the second is a background copy drawn behind the
            // first.
            txtScoreBg1.text = string.Format("score: {0}", score);
        }
    }
}
