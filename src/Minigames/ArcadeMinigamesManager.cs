using System.Collections.Generic;
using UnityEngine;

namespace Minigames
{
    /// <summary>
    /// The arcade: the tickets a game costs, the high-score table of each minigame (best first), and leaving
    /// a minigame for the game world.
    /// </summary>
    public class ArcadeMinigamesManager : ManagerSingleton<ArcadeMinigamesManager>
    {
        public int highScoresKept = 10;

        public readonly Dictionary<string, List<ArcadeHighScoreContext>> highScores = new Dictionary<string, List<ArcadeHighScoreContext>>();

        /// <summary>
        /// Takes the arcade tickets from the player's inventory; false, taking nothing, when there are too few.
        /// </summary>
        public static bool TakeArcadeToken(int amount)
        {
            var ticket = ItemLibrary.Get().CurrencyToToken(PurchaseHook.Currency.arcadeTickets);
            if (InventoryManager.PlayerInv().NumberOfThisItem(ticket) < amount)
            {
                return false;
            }
            InventoryManager.PlayerInv().ConsumeThis(ticket, amount);
            return true;
        }

        public ArcadeHighScoreContext[] GetHighScores(string minigameID)
        {
            List<ArcadeHighScoreContext> table;
            if (!highScores.TryGetValue(minigameID, out table))
            {
                return new ArcadeHighScoreContext[0];
            }
            return table.ToArray();
        }

        /// <summary>
        /// Enters a score in the minigame's table; only the best highScoresKept stay.
        /// </summary>
        public void AddHighScore(string minigameID, string name, int score, bool isPlayerScore)
        {
            List<ArcadeHighScoreContext> table;
            if (!highScores.TryGetValue(minigameID, out table))
            {
                table = new List<ArcadeHighScoreContext>();
                highScores[minigameID] = table;
            }
            ArcadeHighScoreContext entry = new ArcadeHighScoreContext();
            entry.name = name;
            entry.score = score;
            entry.isPlayerScore = isPlayerScore;
            // Inserted after the scores at least as high, so an equal older score stays ahead.
            int index = table.FindIndex(e => e.score < score);
            table.Insert(index == -1 ? table.Count : index, entry);
            if (table.Count > highScoresKept)
            {
                table.RemoveRange(highScoresKept, table.Count - highScoresKept);
            }
        }

        /// <summary>
        /// Closes the minigame's panels, removes the minigame (with a run's digger) and gives the player back to the world.
        /// </summary>
        public void ExitMinigame()
        {
            Time.timeScale = 1f;
            UI_Panel[] panels = new UI_Panel[]
            {
                ArcadeBittleBurrow.UI_ArcadeBittleBurrow_StartScreen.instance,
                ArcadeBittleBurrow.UI_ArcadeBittleBurrow_GameOver.instance,
                ArcadeBittleBurrow.UI_ArcadeBittleBurrow_Game.instance,
                ArcadeBittleBurrow.UI_ArcadeBittleBurrow_Cabinet.instance,
                UI_QuitMinigame.instance
            };
            foreach (UI_Panel panel in panels)
            {
                if (panel != null)
                {
                    panel.BeginClose();
                }
            }
            if (ArcadeBittleBurrow.ArcadeBittleBurrowManager.instance != null)
            {
                Destroy(ArcadeBittleBurrow.ArcadeBittleBurrowManager.instance.gameObject);
            }
            if (ArcadeBittleBurrow.ArcadeBittleBurrowPlayer.instance != null)
            {
                Destroy(ArcadeBittleBurrow.ArcadeBittleBurrowPlayer.instance.gameObject);
            }
            ServiceSingleton<GameManager>.I().GoToNormalState();
        }
    }
}
