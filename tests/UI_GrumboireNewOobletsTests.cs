/*
 * Adds one following ooblet nicknamed Clicky and opens the ooblets tab, then walks through the
 * info panel. Picking the row focuses it, and the first Cancel only unfocuses it without closing.
 * Send Home sets the ooblet at home and unfocuses, and a further Cancel closes both the page and
 * the Grumboire modal.
 */
using Xunit;
using S = UI_OobletInfoNew.State;

public class UI_GrumboireNewOobletsTests : PocketsAndListsTest
{
	[Fact]
	public void Focuses_BacksOut_SendsHome_Closes()
	{
		Playing();
		var oob = new OobletStats { NickName = "Clicky", species = OobletSpecies.bee, status = OobletStats.Status.following };
		OobletManager.I().playerOoblets.Add(new PlayerOoblet { stats = oob });
		Press("Grumboire");
		Click("UIManager/UI/UI_GrumboireModal/tabs/ooblets");
		var page = UI_GrumboireNewOoblets.instance;
		var info = page.oobletInfo;
		var rows = page.oobletList.followingList.list;
		Assert.Equal(("Clicky", S.unfocus, "Clicky"), (info.oobletNickname.text, info.state, Text(Row(rows, 0).Find("btn/oobletName"))));
		Pick(rows, 0);
		Assert.Equal(S.focus, info.state);
		Press("Cancel");
		Assert.Equal((S.unfocus, false), (info.state, page.closing));
		Click(Row(rows, 0).Find("btn").gameObject);
		Click("UIManager/UI/UI_GrumboireNewOoblets/info/menu/sendHome");
		Assert.Equal((OobletStats.Status.atHome, S.unfocus), (oob.status, info.state));
		Press("Cancel");
		Assert.True(page.closing && UI_GrumboireModal.ClosingOrClosed());
	}
}
