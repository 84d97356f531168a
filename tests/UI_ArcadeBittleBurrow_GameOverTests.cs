/*
 * Plays a short Bittle Burrow round and checks the game-over panel. It shows the title, the
 * new-best label and a score of 4, with continue locked and the music pitched down. Continue then
 * unlocks and is selected, the menu music returns, and it leads to the start screen. Opened from
 * the start screen's high-scores button, the panel shows only the table.
 */
using Minigames;
using UnityEngine;
using Minigames.ArcadeBittleBurrow;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UI_ArcadeBittleBurrow_GameOverTests : WorldAndArcadeTest
{
	/// <summary>
	/// Whether the named child is active itself, regardless of its parents.
	/// </summary>
	static bool Shown(UI_Panel p, string child) => p.transform.Find(child).gameObject.activeSelf;

	[Fact]
	public void AfterAGame_ShowsTheScore_LocksContinueAMoment_ThenGoesToTheStart()
	{
		ArcadeBittleBurrowManager m = Arcade();
		Frames(1);
		m.StartGame();
		Frames(10);
		m.GameOver();
		var over = Opened<UI_ArcadeBittleBurrow_GameOver>();
		var music = MusicManager.I().source;
		Button next = over.transform.Find("continue").GetComponent<Button>();
		// Two 0.1 s steps, still inside the time continue stays locked.
		EngineLoop.Step(0.1f);
		EngineLoop.Step(0.1f);
		Assert.True(Shown(over, "gameOverTitle") && Shown(over, "newBestLabel") && !next.interactable && music.pitch < 1f);
		Assert.Equal("score: 4", TextAt(over, "scoreBox/txtScoreBg"));
		// Fifteen more frames unlock continue and select it.
		Frames(15);
		Assert.True(next.interactable && EventSystem.current.currentSelectedGameObject == next.gameObject);
		Frames(22);
		Assert.Same(m.menuMusicA, music.clip);
		Click(next.gameObject);
		Assert.True(Opened<UI_ArcadeBittleBurrow_GameOver>() == null && Opened<UI_ArcadeBittleBurrow_StartScreen>() != null);
	}

	[Fact]
	public void FromTheStartScreen_ShowsOnlyTheHighScores()
	{
		ArcadeBittleBurrowManager m = Arcade();
		ArcadeMinigamesManager.I().AddHighScore(ArcadeBittleBurrowManager.GetMinigameID(), "Bo", 7, true);
		m.ShowStartScreen();
		Click(Opened<UI_ArcadeBittleBurrow_StartScreen>().transform.Find("highscores").gameObject);
		var over = Opened<UI_ArcadeBittleBurrow_GameOver>();
		Assert.False(Shown(over, "gameOverTitle") || Shown(over, "scoreBox") || Shown(over, "newBestLabel"));
		// The added score shows as rank 1 inside a colour tag; the empty rank 2 shows a dash.
		Assert.Equal("<color=#fff0c3>1. Bo - 7</color>", TextAt(over, "highscore/1"));
		Assert.Equal("2. -", TextAt(over, "highscore/2"));
	}
}
