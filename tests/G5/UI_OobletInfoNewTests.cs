using UnityEngine;
using Xunit;
using State = UI_OobletInfoNew.State;

public class UI_OobletInfoNewTests : G5Test
{
	readonly OobletStats bub = Oob("Bub");
	readonly UI_OobletInfoNew info;

	public UI_OobletInfoNewTests()
	{
		data.oobletLibrary.danceIdles = new[] { new OobletAnimationGroup() };
		(bub.level, bub.XP) = (3, 40);
		info = Node(null, "ooblets/info", typeof(UI_OobletInfoNew)).GetComponent<UI_OobletInfoNew>();
		Tree(info.transform, "oobletList:UnityEngine.CanvasGroup accessories:UnityEngine.CanvasGroup,Accessories_Worn");
		info.GetComponentInChildren<Accessories_Worn>().wornLbh = List(info.transform, "accessories/worn", "type:C btn empty");
		Bind(info);
		info.oobletList.followingList.gameObject.SetActive(false);
		info.oobletList.othersList.gameObject.SetActive(false);
		info.offscreen_right.position = Vector3.right * 1000f;
		var page = Node(info.transform.parent, "page", typeof(UI_GrumboireNewOoblets)).GetComponent<UI_GrumboireNewOoblets>();
		page.gameObject.SetActive(false);
		(page.oobletInfo, page.oobletList, UI_GrumboireNewOoblets.instance) = (info, info.oobletList, page);
		info.Render(bub);
	}

	[Fact]
	public void Render_AndRetrieve()
	{
		Frames(1);
		Assert.Equal(("Bub", "species: <color=#b767a3>bee</color>", "lvl 3", "40/200"), (info.oobletNickname.text, info.oobletSpecies.text, info.oobletLevel.text, info.xpText.text));
		Assert.Equal((info.oobletHook, false), (bub.UIOoblet().transform.parent, info.petBtn.IsDisabled()));
		bub.status = OobletStats.Status.oobcoop;
		(ServiceSingleton<GameManager>.I().currentScene, bub.oobletInWorld) = (SceneTag.playerFarm, Node(null, "bub"));
		var coop = new TileStuff.TileObject_Furniture(Item<PlaceableItem>("coop"), SceneTag.playerFarm, Vector3.zero, 0);
		(coop.oobcoop_assignedOoblets, bub.cached_coop) = (new[] { null, bub }, coop);
		info.Refresh();
		info.RetrieveBtn();
		Assert.Equal((OobletStats.Status.following, null), (bub.status, coop.oobcoop_assignedOoblets[1]));
	}

	[Fact]
	public void Focus_StateMachine()
	{
		info.ToggleFocus(true);
		Frames(4);
		Assert.True(info.IsFocussed() && !info.oobletList.canvasGroup.interactable);
		Near(info.onScreen.position, info.menu.position);
		info.BackState();
		Frames(4);
		Assert.True(info.state == State.unfocus && info.oobletList.canvasGroup.interactable);
		Near(info.offscreen_right.position, info.menu.position);
	}

	[Fact]
	public void Rename_Moves_SendHome()
	{
		View<UI_NewOnScreenKeyboard>();
		View<UI_MovesViewer>();
		info.EnterState(State.focus);
		info.RenameBtn();
		UI_NewOnScreenKeyboard.instance.inputField.text = "Zip";
		UI_NewOnScreenKeyboard.instance.Done();
		Assert.Equal(("Zip", "Zip", State.focus), (bub.NickName, info.oobletNickname.text, info.state));
		info.ViewMovesBtn();
		Assert.Equal("Zip's dance moves", UI_MovesViewer.instance.header.text);
		info.SendHomeBtn();
		Assert.Equal((OobletStats.Status.atHome, State.unfocus), (bub.status, info.state));
	}
}
