/*
 * Opens the arcade cabinet and checks its panel is the registered instance and that the start
 * screen opens with it.
 */
using Minigames.ArcadeBittleBurrow;
using Xunit;

public class UI_ArcadeBittleBurrow_CabinetTests : WorldAndArcadeTest
{
	[Fact]
	public void OpeningTheCabinet_ShowsTheStartScreen()
	{
		Arcade();
		Assert.Same(UIManager.I().GetPanel<UI_ArcadeBittleBurrow_Cabinet>(), UI_ArcadeBittleBurrow_Cabinet.instance);
		Assert.NotNull(Opened<UI_ArcadeBittleBurrow_StartScreen>());
	}
}
