using static Xunit.Assert;

public class UI_QuickRegionChangeTests : G6Legacy
{
	[Xunit.Fact]
	public void ListsOtherRegions_GreysBlocked_ABlockedPickSaysWhy_TownCloses()
	{
		(data.sceneData = New<SceneDataLibrary>()).scenes = System.Array.ConvertAll((SceneTag[])System.Enum.GetValues(typeof(SceneTag)),
			t => { var i = New<SceneInfo>(); (i.scene, i.sceneVisualName_obj) = (t, t + ""); return i; });
		GameManager.I().currentScene = SceneTag.mamoonia;
		View<UI_QuickRegionChange>("lbh{btn:J btn/comingSoon btn/text:T} noDestinations", p => p.badgetownTowerReq = new TutorialTextObject { text = new TextObject("", "tower") });
		var panel = Open<UI_QuickRegionChange>();
		Frames(1);
		bool Greyed(int row) => Row(panel.lbh, row).GetComponentInChildren<AltButtonJuice2>().IsDisabled();
		Equal((6, "nullwhereTrail"), (panel.lbh.uiList.items.Length, Str(Row(panel.lbh, 0))));
		True(Greyed(0) && Greyed(4) && !Greyed(5));
		Pick(panel.lbh, 0);
		Equal("tower", UI_TutorializedText.instance.text.text);
		Pick(panel.lbh, 5);
		True(panel.closing && !IsOpen<UI_TutorializedText>());
	}
}
