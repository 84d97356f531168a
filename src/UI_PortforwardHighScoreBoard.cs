/*
 * Shows the top arcade high score for each of six minigames and closes when cancel is pressed.
 * Awake gathers the scores through GetAllHighScores, takes each game's entry by its GameIndex
 * value and writes it into that game's text field, tinting scores that belong to the player.
 */
using UnityEngine;

using TMPro;
using Rewired;

public class UI_PortforwardHighScoreBoard : UI_Panel, IRecordInstance {

    public static UI_PortforwardHighScoreBoard instance;

    public TMP_Text entry_legit;
    public TMP_Text entry_letloose;
    public TMP_Text entry_herder;
    public TMP_Text entry_burrow;
    public TMP_Text entry_glider;
    public TMP_Text entry_weave;

    public void RecordInstance() {
        instance = this;
    }

    private void Update() {
        if(closing || opening)
            return;

        InputController input;
        Rewired.Player rewiredPlayer;

        InputController.GetInputObjects(out input, out rewiredPlayer);

        if(input.CancelBtn(rewiredPlayer)) {
            BeginClose();
        }
    }

    /// <summary>
    /// Scores are drawn once in Awake, so changes made while this panel exists are not shown.
    /// </summary>
    private void Awake() {
        var hsaFull = GetAllHighScores();

        RenderHS(hsaFull[(int)GameIndex.legit], entry_legit);
        RenderHS(hsaFull[(int)GameIndex.letloose], entry_letloose);
        RenderHS(hsaFull[(int)GameIndex.weave], entry_weave);
        RenderHS(hsaFull[(int)GameIndex.herder], entry_herder);
        RenderHS(hsaFull[(int)GameIndex.burrow], entry_burrow);
        RenderHS(hsaFull[(int)GameIndex.glider], entry_glider);
    }

    /// <summary>
    /// Values must follow the order of the array built in GetAllHighScores, because Awake indexes
    /// that array with them.
    /// </summary>
    public enum GameIndex {
        legit,
        letloose,
        weave,
        herder,
        burrow,
        glider
    }

    /// <summary>
    /// The first two ids are fixed strings, and the other four come from their minigame managers.
    /// </summary>
    public static Minigames.ArcadeHighScoreContext[] GetAllHighScores() {
        string id_legit = "arcadeLegsyRunnerA";
        string id_letloose = "arcadeLegsyRunnerB";
        string id_weave = Minigames.ArcadeWeave.ArcadeWeaveManager.GetMinigameID();
        string id_herder = Minigames.ArcadeHerder.ArcadeHerderManager.GetMinigameID();
        string id_burrow = Minigames.ArcadeBittleBurrow.ArcadeBittleBurrowManager.GetMinigameID();
        string id_glider = Minigames.ArcadeGleamyGlider.ArcadeGleamyGliderManager.GetMinigameID();

        return new Minigames.ArcadeHighScoreContext[] {
            GetHS(id_legit),
            GetHS(id_letloose),
            GetHS(id_weave),
            GetHS(id_herder),
            GetHS(id_burrow),
            GetHS(id_glider),
        };
    }

    static Minigames.ArcadeHighScoreContext GetHS(string id) {
        var hs = ManagerSingleton<Minigames.ArcadeMinigamesManager>.I().GetHighScores(id);
        // Takes entry 0 of the manager's score list as the top score, and RenderHS handles a null
        // result.
        return HelperMonkey.SafeFetch(0, hs);
    }

    void RenderHS(Minigames.ArcadeHighScoreContext topscore,TMP_Text entry) {
        // A missing score shows "null" for both the name and the score.
        string name = topscore == null ? "null" : topscore.name;
        string score = topscore == null ? "null" : topscore.score.ToString();

        // The player's own score is wrapped in a TextMeshPro colour tag.
        if(topscore != null && topscore.isPlayerScore) {
            entry.text = $"<color=#fff0c3>{name} - {score}</color>";
        } else {
            entry.text = $"{name} - {score}";
        }
    }
}
