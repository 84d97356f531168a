using Minigames;
using Minigames.ArcadeBittleBurrow;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class UI_ArcadeBittleBurrow_StartScreenTests : G1Test
{
	static UI_ArcadeBittleBurrow_StartScreen Start(ArcadeBittleBurrowManager m, int tickets)
	{
		var lib = ScriptableObject.CreateInstance<ItemLibrary>();
		lib.arcadeTicket = ScriptableObject.CreateInstance<CollectableItem>();
		Set(typeof(ItemLibrary), "loaded", lib);
		InventoryManager.PlayerInv().Add(lib.arcadeTicket, tickets, false);
		m.ShowStartScreen();
		return Open<UI_ArcadeBittleBurrow_StartScreen>();
	}

	[Fact]
	public void Start_PlaysMenuMusic_ThenSpendsATicketIfAnyAndStartsTheGame()
	{
		ArcadeBittleBurrowManager m = Arcade();
		var start = Start(m, 0);
		Frames(12);
		Assert.Same(m.menuMusicA, MusicManager.I().source.clip);
		start.OnStartBtn();
		Assert.False(start.closing);
		InventoryManager.PlayerInv().Add(ItemLibrary.Get().arcadeTicket, 2, false);
		start.OnStartBtn();
		start.OnStartBtn();
		Assert.True(InventoryManager.PlayerInv().NumberOfThisItem(ItemLibrary.Get().arcadeTicket) == 1 && start.closing && !m.IsPlaying);
		Frames(3);
		Assert.True(m.IsPlaying && ArcadeBittleBurrowPlayer.instance != null);
	}

	[Fact]
	public void HowToPlay_OpensSelected_BlocksQuitting_CancelClosesIt()
	{
		var start = Start(Arcade(), 0);
		Transform howToPlay = start.transform.Find("howToPlay");
		Assert.False(howToPlay.gameObject.activeSelf);
		start.OnHowToPlayBtn();
		Assert.True(howToPlay.gameObject.activeSelf && !start.CanOpenQuitMenu());
		Assert.Same(howToPlay.Find("ok").gameObject, EventSystem.current.currentSelectedGameObject);
		Press("Cancel");
		Assert.True(!howToPlay.gameObject.activeSelf && start.CanOpenQuitMenu());
	}

	[Fact]
	public void Quit_ClosesThePanels_AndLeavesTheMinigame()
	{
		ArcadeBittleBurrowManager m = Arcade();
		GM.currentState = GameManager.GameState.cutscene_noFrame;
		Start(m, 0).BtnOnQuit();
		Frames(3);
		Assert.True(Open<UI_ArcadeBittleBurrow_StartScreen>() == null && m == null && GM.InNormalState());
	}
}
