/*
 * Checks the Bittle Burrow HUD while playing. It shows the manager's render texture at full alpha
 * and the score on both text layers, then fades to zero alpha at game over.
 */
using Minigames.ArcadeBittleBurrow;
using UnityEngine.UI;
using Xunit;

public class UI_ArcadeBittleBurrow_GameTests : WorldAndArcadeTest
{
	[Fact]
	public void Hud_ShowsTheGameAndScoreWhilePlaying_AndHidesAtGameOver()
	{
		ArcadeBittleBurrowManager m = Arcade();
		Frames(1);
		m.StartGame();
		var hud = Opened<UI_ArcadeBittleBurrow_Game>();
		Assert.Same(m.RenderText, hud.GetComponentInChildren<RawImage>().texture);
		Assert.Equal(1f, hud.canvasGroup.alpha);
		Frames(10);
		Assert.True(hud.txtScore.text == "score: 4" && hud.txtScoreBg1.text == "score: 4");
		m.GameOver();
		Assert.Equal(0f, hud.canvasGroup.alpha);
	}
}
