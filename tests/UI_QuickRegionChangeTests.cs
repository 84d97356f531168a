/*
 * Checks quick region travel from a region. Six rows are listed, with rows 0 and 4 greyed and row
 * 5 not. Picking a greyed row explains why in tutorial text that goes away on its own, and picking
 * row 5 closes the panel.
 */
using static Xunit.Assert;

public class UI_QuickRegionChangeTests : CleanLogTest
{
	[Xunit.Fact]
	public void ListsOtherRegions_GreysBlocked_ABlockedPickSaysWhy_TownCloses()
	{
		GameManager.I().currentScene = SceneTag.mamoonia;
		var panel = Open<UI_QuickRegionChange>();
		Frames(1);
		bool Greyed(int row) => Row(panel.lbh, row).GetComponentInChildren<AltButtonJuice2>().IsDisabled();
		Equal((6, "Nullwhere Trail"), (panel.lbh.uiList.items.Length, Str(Row(panel.lbh, 0), "btn/text")));
		True(Greyed(0) && Greyed(4) && !Greyed(5) && IsOpen<UI_GenericModal>());
		Pick(panel.lbh, 0);
		Equal("Build the town's Oobnet tower first!", UI_TutorializedText.instance.text.text);
		// 101 frames let the tutorial text close by itself before the next picks.
		Frames(101);
		False(IsOpen<UI_TutorializedText>());
		Pick(panel.lbh, 0);
		Pick(panel.lbh, 5);
		True(panel.closing && !IsOpen<UI_TutorializedText>());
	}
}
