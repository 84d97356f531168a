using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClickableKeyTests : G0Test
{
	[Fact]
	public void ClickPressesItsKeyThatFrame()
	{
		var (input, pad) = (InputController.I(), Rewired.ReInput.players.GetPlayer(0));
		var keys = new GameObject("prompts").AddComponent<ClickableKey>();
		Frames(1);
		foreach (string m in new[] { "ClickableCancel", "Clickable_OpenQuestUI", "Clickable_ToggleQuestHUD", "Clickable_Grumboire" })
		{
			var button = Add<Button>(keys, m);
			Wire(button.onClick, keys, m);
			Click(button);
		}
		Assert.True(input.CancelBtn(pad) && input.OpenQuestBtn(pad) && input.QuestToggleBtn(pad) && input.GrumboireBtn(pad));
		Frames(1);
		Assert.False(input.CancelBtn(pad) || input.OpenQuestBtn(pad) || input.QuestToggleBtn(pad) || input.GrumboireBtn(pad));
	}
}
