using UnityEngine;
using TMPro;

/// <summary>
/// Shows a minigame's high-score table, one line per entry (best first), the player's own scores
/// highlighted; lines without a score show a dash.
/// </summary>
public class UI_ArcadeHighScoreRenderer : MonoBehaviour
{
    public TMP_Text[] entries;

    public void Init(Minigames.ArcadeHighScoreContext[] scores)
    {
        for (int i = 0; i < entries.Length; i++)
        {
            if (scores == null || i >= scores.Length)
            {
                entries[i].text = (i + 1) + ". -";
                continue;
            }
            string line = (i + 1) + ". " + scores[i].name + " - " + scores[i].score;
            entries[i].text = scores[i].isPlayerScore ? "<color=#fff0c3>" + line + "</color>" : line;
        }
    }
}
