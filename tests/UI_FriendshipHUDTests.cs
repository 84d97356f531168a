/*
 * Checks the friendship meters over time while in dialogue; Meters reads the x scales of the fast
 * and slow meters rounded to two places.
 */
using Xunit;

public class UI_FriendshipHUDTests : PocketsAndListsTest
{
	static (double, double) Meters(UI_FriendshipHUD h) => (System.Math.Round(h.fastMeter.transform.localScale.x, 2), System.Math.Round(h.slowMeter.transform.localScale.x, 2));

	[Fact]
	public void Init_FillsToGain_RollsOver_ClosesAfterTalk()
	{
		Game.currentState = GameManager.GameState.dialogue;
		var hud = Get<UI_FriendshipHUD>();
		// With 20, 80 and 40, the fast meter starts full and the slow one at 0.25. Both fill, then
		// roll over to 0.5 and 0, and the slow meter then catches up to 0.5.
		hud.Init(20, 80, 40, NPCName.melda);
		Assert.Equal(("Melda", (1.0, 0.25)), (hud.npcName_container.text, Meters(hud)));
		Frames(20);
		Assert.Equal((1.0, 1.0), Meters(hud));
		Frames(7);
		Assert.Equal((0.5, 0.0), Meters(hud));
		Frames(18);
		Assert.Equal((0.5, 0.5), Meters(hud));
		Assert.False(hud.closing);
		// Leaving dialogue for normal state closes the HUD on the next frame.
		Game.currentState = GameManager.GameState.normal;
		Frames(1);
		Assert.True(hud.closing);
	}
}
