/*
 * Calls each ClickableKey method and checks that the matching InputController button reads pressed
 * for player 0 in that same frame and released after the next frame.
 */
using UnityEngine;
using Xunit;

public class ClickableKeyTests : ScenePathTest
{
	[Fact]
	public void ClickPressesItsKeyThatFrame()
	{
		var (input, pad) = (InputController.I(), Rewired.ReInput.players.GetPlayer(0));
		var keys = new GameObject("prompts").AddComponent<ClickableKey>();
		Frames(1);
		keys.ClickableCancel();
		keys.Clickable_OpenQuestUI();
		keys.Clickable_ToggleQuestHUD();
		keys.Clickable_Grumboire();
		Assert.True(input.CancelBtn(pad) && input.OpenQuestBtn(pad) && input.QuestToggleBtn(pad) && input.GrumboireBtn(pad));
		Frames(1);
		Assert.False(input.CancelBtn(pad) || input.OpenQuestBtn(pad) || input.QuestToggleBtn(pad) || input.GrumboireBtn(pad));
	}
}
