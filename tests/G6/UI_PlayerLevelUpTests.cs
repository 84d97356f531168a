using System.Collections.Generic;
using TownProjects;
using static TownProjects.TownProjectTag;
using static Xunit.Assert;

public class UI_PlayerLevelUpTests : G6Legacy
{
	TownProject Task(TownProjectTag tag, int level, params TownProjectTag[] needs)
	{
		var tp = New<TownProject>();
		(tp.tag, tp.projectDescription, tp.playerLevelRequirement, tp.unlockRequirements) = (tag, tag + "", level, needs);
		return tp;
	}

	[Xunit.Fact]
	public void ListsTasksUnlocked_DoneOpensSummary()
	{
		var done = mamooniaTower;
		var tags = new List<TownProjectTag> { dirigible, portforwardTower, balloonUpgrade, nullwhereTower };
		data.worldLibrary.townProjects = new[] { Task(done, 0), Task(dirigible, 5, done), Task(portforwardTower, 3), Task(balloonUpgrade, 3, pantsabearRelic), Task(nullwhereTower, 3, done) };
		TownProjectState.Get(done).BeDone();
		InventoryManager.I().PlayerLevel = 3;
		var colours = new UnityEngine.Color[5];
		View<UI_TinstleTasks_New>("", p => (p.showThese, p.bgColors, p.tagColors, p.textColors) = (tags, colours, colours, colours));
		View<UI_OobletSummary>("lbh");
		View<UI_PlayerLevelUp>("fanfareText=f msg lbh{btn/bg:I btn/bg/tag/bg:I btn/bg/tag:C btn/bg/taskName_container:C}");
		var fanfare = Open<UI_PlayerLevelUp>();
		fanfare.onClose = () => done = 0;
		fanfare.Init_PlayerLevelUp(new List<int> { 2, 3 });
		Equal(("you leveled up!", "There are new tinstle tasks:", 1), (fanfare.fanfareText[0].text, fanfare.msg.text, fanfare.lbh.uiList.items.Length));
		Equal("nullwhereTower", Str(Row(fanfare.lbh, 0), "btn/bg/taskName_container"));
		Frames(3);
		fanfare.DoneBtn();
		True(fanfare.closing && IsOpen<UI_OobletSummary>() && done == 0);
	}
}
