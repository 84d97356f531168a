/*
 * Tests the Bittle Burrow start screen opened with a set number of arcade tickets. Starting spends
 * a ticket only when one is held, and the game begins a few frames later. How-to-play blocks the
 * quit menu until cancelled. The quit button, or quit from the pause menu, leaves the minigame.
 */
using Minigames.ArcadeBittleBurrow;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class UI_ArcadeBittleBurrow_StartScreenTests : WorldAndArcadeTest
{
	/// <summary>
	/// Adds the tickets before opening the screen; with 0 the player holds none.
	/// </summary>
	static UI_ArcadeBittleBurrow_StartScreen Start(ArcadeBittleBurrowManager m, int tickets)
	{
		InventoryManager.PlayerInv().Add(ItemLibrary.Get().arcadeTicket, tickets, false);
		m.ShowStartScreen();
		return Opened<UI_ArcadeBittleBurrow_StartScreen>();
	}

	static void Press(UI_Panel p, string button) => Click(p.transform.Find(button).gameObject);

	[Fact]
	public void Start_PlaysMenuMusic_ThenSpendsATicketIfAnyAndStartsTheGame()
	{
		ArcadeBittleBurrowManager m = Arcade();
		var start = Start(m, 0);
		Frames(12);
		Assert.Same(m.menuMusicA, MusicManager.I().source.clip);
		// With no tickets the start button does nothing and the screen stays open.
		Press(start, "start");
		Assert.NotNull(Opened<UI_ArcadeBittleBurrow_StartScreen>());
		InventoryManager.PlayerInv().Add(ItemLibrary.Get().arcadeTicket, 2, false);
		start.OnStartBtn();
		start.OnStartBtn();
		// Two tickets and two presses: only one ticket is spent, the screen is closing, and play
		// has not begun yet.
		Assert.True(InventoryManager.PlayerInv().NumberOfThisItem(ItemLibrary.Get().arcadeTicket) == 1 && start.closing && !m.IsPlaying);
		// Play begins only after the screen has closed, a few frames on.
		Frames(3);
		Assert.True(m.IsPlaying && ArcadeBittleBurrowPlayer.instance != null);
	}

	[Fact]
	public void HowToPlay_OpensSelected_BlocksQuitting_CancelClosesIt()
	{
		var start = Start(Arcade(), 0);
		Transform howToPlay = start.transform.Find("howToPlay");
		Assert.False(howToPlay.gameObject.activeSelf);
		Press(start, "howToPlayBtn");
		Assert.True(howToPlay.gameObject.activeSelf && !start.CanOpenQuitMenu());
		Assert.Same(howToPlay.Find("ok").gameObject, EventSystem.current.currentSelectedGameObject);
		Press("Pause");
		Assert.Null(Opened<UI_QuitMinigame>());
		Press("Cancel");
		Assert.True(!howToPlay.gameObject.activeSelf && start.CanOpenQuitMenu());
	}

	[Fact]
	public void Quit_ClosesThePanels_AndLeavesTheMinigame()
	{
		ArcadeBittleBurrowManager m = Arcade();
		// Starts from a cutscene state to show that quitting returns the game to normal.
		GM.currentState = GameManager.GameState.cutscene_noFrame;
		Press(Start(m, 0), "quit");
		// m == null by Unity's destroyed-object check: the manager is gone.
		Assert.True(Opened<UI_ArcadeBittleBurrow_StartScreen>() == null && m == null && GM.InNormalState());
	}

	[Fact]
	public void Pause_AsksToQuit_ContinueStays_QuitLeaves()
	{
		ArcadeBittleBurrowManager m = Arcade();
		Start(m, 0);
		Press("Pause");
		Click("UIManager/UI/UI_QuitMinigame/continue");
		Assert.True(Opened<UI_QuitMinigame>() == null && m != null);
		Press("Pause");
		Click("UIManager/UI/UI_QuitMinigame/quit");
		// Quitting from the pause menu closes the start screen too.
		Assert.True(Opened<UI_ArcadeBittleBurrow_StartScreen>() == null && m == null);
	}
}
