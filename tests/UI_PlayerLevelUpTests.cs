/*
 * Checks the level-up fanfare for level 2 after the first house fix-up is done. It lists one new
 * tinstle task, Build a scanner. Done closes it, opens the ooblet summary and runs onClose.
 */
using System.Collections.Generic;
using TownProjects;
using static Xunit.Assert;

public class UI_PlayerLevelUpTests : CleanLogTest
{
	[Xunit.Fact]
	public void ListsTasksUnlocked_DoneOpensSummary()
	{
		TownProjectState.Get(TownProjectTag.houseFixUp0).BeDone();
		InventoryManager.I().PlayerLevel = 2;
		var fanfare = Open<UI_PlayerLevelUp>();
		bool closed = false;
		fanfare.onClose = () => closed = true;
		fanfare.Init_PlayerLevelUp(new List<int> { 2 });
		Equal(("you leveled up!", "There are new tinstle tasks:", 1), (fanfare.fanfareText[0].text, fanfare.msg.text, fanfare.lbh.uiList.items.Length));
		Equal("Build a scanner", Str(Row(fanfare.lbh, 0), "btn/bg/taskName_container"));
		Frames(3);
		Tap(fanfare, "done");
		True(fanfare.closing && IsOpen<UI_OobletSummary>() && closed);
	}
}
