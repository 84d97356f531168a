using UnityEngine;
using Xunit;

public class UI_InformationTextTests : G4Test
{
	[Fact]
	public void ShowsItsLayout_AndIgnoresInputForARealSecond()
	{
		Libraries();
		View<UI_InformationText>(p => { foreach (var g in new[] { p.simpleGrp = Obj(p, "s"), p.meshGrp = Obj(p, "m") }) g.SetActive(false); });
		Time.timeScale = 0f;
		var info = Get<UI_InformationText>();
		info.Go_Mesh("Hat", "A fine hat", Blank<Mesh>("hatMesh"));
		Assert.Equal((true, false, "Hat", "A fine hat", true), (info.meshGrp.activeSelf, info.simpleGrp.activeSelf, info.mesh_title[0].text, info.mesh_message.text, info.msh.IsRendered()));
		Press("Select");
		info.Done();
		Frames(9);
		Assert.False(UI_InformationText.ClosingOrClosed());
		Press("Select");
		Assert.True(UI_InformationText.ClosingOrClosed());
	}
}
