/*
 * Entering the cutscene state opens a cutscene frame and returning to normal closes it;
 * CloseLatest with no frame open runs first and must not throw.
 */
using Xunit;

public class UI_CutsceneFrameTests : UIReadyTest
{
	[Fact]
	public void CloseLatest_ClosesTheFrameOnce()
	{
		UI_CutsceneFrame.CloseLatest();
		GameManager.I().TransitionState(GameManager.GameState.cutscene, 0);
		UI_CutsceneFrame frame = UI_CutsceneFrame.instance;
		Assert.False(frame.closing);

		GameManager.I().TransitionState(GameManager.GameState.normal);
		Assert.True(frame.closing);
	}
}
