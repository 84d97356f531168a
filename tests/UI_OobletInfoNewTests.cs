/*
 * Tests the ooblet info panel on the journal's ooblets page. The constructor adds Bub, a level-3
 * follower with 40 XP, then opens that page and takes its info panel. Focus slides the menu on
 * screen and locks the ooblet list, and Cancel unfocuses and slides it back to the right. The menu
 * buttons rename through the on-screen keyboard, open the moves viewer, and send the ooblet home,
 * which also unfocuses.
 */
using UnityEngine;
using Xunit;
using State = UI_OobletInfoNew.State;

public class UI_OobletInfoNewTests : OobletsAndFurnitureTest
{
	const string Info = "UIManager/UI/UI_GrumboireNewOoblets/info/";
	readonly OobletStats bub = Oob("Bub");
	readonly UI_OobletInfoNew info;

	public UI_OobletInfoNewTests()
	{
		Playing();
		(bub.level, bub.XP, bub.status) = (3, 40, OobletStats.Status.following);
		OobletManager.I().playerOoblets.Add(new PlayerOoblet { stats = bub });
		Get<UI_GrumboireModal>().OpenSpecific(UILibrary.GrumboirePage.ooblets);
		Frames(3);
		info = UI_GrumboireNewOoblets.instance.oobletInfo;
	}

	[Fact]
	public void Render_FocusSlidesTheMenu_BackUnlocks()
	{
		// At level 3 the XP text reads 40 of 200.
		Assert.Equal(("Bub", "species: <color=#b767a3>Bee</color>", "lvl 3", "40/200"), (info.oobletNickname.text, info.oobletSpecies.text, info.oobletLevel.text, info.xpText.text));
		// Pet is enabled and retrieve is disabled while Bub is following.
		Assert.Equal((info.oobletHook, false, true), (bub.UIOoblet().transform.parent, info.petBtn.IsDisabled(), info.retrieveBtn.IsDisabled()));
		info.ToggleFocus(true);
		// Four frames let the slide finish before positions are compared.
		Frames(4);
		Assert.True(info.IsFocussed() && !info.oobletList.canvasGroup.interactable);
		Near(info.onScreen.position, info.menu.position);
		Press("Cancel");
		Frames(4);
		Assert.True(info.state == State.unfocus && info.oobletList.canvasGroup.interactable);
		Near(info.offscreen_right.position, info.menu.position);
	}

	[Fact]
	public void Rename_Moves_SendHome()
	{
		info.EnterState(State.focus);
		Click(Info + "menu/rename");
		UI_NewOnScreenKeyboard.instance.inputField.text = "Zip";
		Click("UIManager/UI/UI_NewOnScreenKeyboard/done");
		Assert.Equal(("Zip", "Zip", State.focus), (bub.NickName, info.oobletNickname.text, info.state));
		Click(Info + "menu/moves");
		Assert.Equal("Zip's dance moves", UI_MovesViewer.instance.header.text);
		// The moves viewer is closed at once so the send-home button can be reached.
		UI_MovesViewer.instance.BeginInstantClose();
		Click(Info + "menu/sendHome");
		Assert.Equal((OobletStats.Status.atHome, State.unfocus), (bub.status, info.state));
	}
}
