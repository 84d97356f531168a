/*
 * Shows the mesh layout of the information text with time stopped, so its input lockout runs in
 * real time. Select during the first frames does not close it, and after nine frames the done
 * button does.
 */
using UnityEngine;
using Xunit;

public class UI_InformationTextTests : PocketsAndListsTest
{
	[Fact]
	public void ShowsItsLayout_AndIgnoresInputForARealSecond()
	{
		Time.timeScale = 0f;
		var info = Get<UI_InformationText>();
		info.Go_Mesh("Hat", "A fine hat", Item("FloppyHat").mesh);
		Assert.Equal((true, false, "Hat", "A fine hat", true), (info.meshGrp.activeSelf, info.simpleGrp.activeSelf, info.mesh_title[0].text, info.mesh_message.text, info.msh.IsRendered()));
		Press("Select");
		Frames(5);
		Assert.False(UI_InformationText.ClosingOrClosed());
		Frames(4);
		Click("UIManager/UI/UI_InformationText/done");
		Assert.True(UI_InformationText.ClosingOrClosed());
	}
}
