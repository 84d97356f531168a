using UnityEngine;
using Xunit;
using S = UI_OobletInfoNew.State;

public class UI_GrumboireNewOobletsTests : G4Test
{
	[Fact]
	public void Focuses_BacksOut_SendsHome_Closes()
	{
		Libraries();
		Lib<OobletLibrary>().speciesData = new[] { New<OobletSpeciesData>() };
		OobletLibrary.Get().danceIdles = new[] { new OobletAnimationGroup() };
		var oob = new OobletStats { NickName = "Clicky" };
		OobletManager.I().playerOoblets.Add(new PlayerOoblet { stats = oob });
		var page = Open<UI_GrumboireNewOoblets>(p =>
		{
			p.oobletList = Add<UI_GenericOobletListModule>(p, "list");
			foreach (var r in new[] { p.oobletList.followingList = Add<OobletListRenderer>(p, "a"), p.oobletList.othersList = Add<OobletListRenderer>(p, "b") })
			{
				r.list = List(r, "rows");
				r.prefab = Obj(r, "row");
				r.gameObject.SetActive(false);
			}
			(p.oobletInfo = Add<UI_OobletInfoNew>(p, "info")).oobletList = p.oobletList;
			Wire(p.oobletInfo);
		});
		page.Init();
		var info = page.oobletInfo;
		var rows = page.oobletList.followingList;
		Assert.Equal(("Clicky", S.unfocus), (info.oobletNickname.text, info.state));
		rows.SubmitOoblet(0, null);
		Assert.Equal(S.focus, info.state);
		Press("Cancel");
		Assert.Equal((S.unfocus, false), (info.state, page.closing));
		rows.AltSubmitOoblet(0, null);
		Frames(1);
		Press("Cancel");
		Assert.Equal((OobletStats.Status.atHome, true), (oob.status, page.closing));
	}
}
