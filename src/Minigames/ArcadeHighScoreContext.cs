using System;

namespace Minigames
{
    /// <summary>
    /// One line of a minigame's high-score table.
    /// </summary>
    [Serializable]
    public class ArcadeHighScoreContext
    {
        public string name;
        public int score;
        public bool isPlayerScore;
    }
}
