using Xunit;
using static Xunit.Assert;

public class UI_QuestHUDTests : G6Legacy
{
	[Fact]
	public void ListsStepsMarkingNext_ClosesWithGameHud()
	{
		var data = New<QuestData>();
		data.fancyHUD = true;
		data.subQuests = new[] { new SubQuest(), new SubQuest { description = "Dig", amount = 3 }, new SubQuest() };
		var quest = new QuestStatus(data);
		quest.progress[0] = quest.progress[1] = 1;
		QuestManager.I().quests.Add(quest);
		View<UI_QuestHUD>("questRequirements=list{+QuestHUD_Requirement text=t check current}");
		var gameHud = UI_GameHUD.instance = View<UI_GameHUD>();
		UI_QuestHUD.TryRefreshQUestHUD();
		var list = UI_QuestHUD.instance.questRequirements;
		bool Marked(int i, string mark) => On(Row(list, i), mark);
		Equal("Dig 1/3", Str(Row(list, 1)));
		True(Marked(0, "check") && Marked(1, "current") && !Marked(0, "current") && !Marked(2, "current"));
		quest.progress[1] = 3;
		Frames(1);
		UI_QuestHUD.TryRefreshQUestHUD();
		True(Marked(1, "check") && Marked(2, "current"));
		gameHud.closing = true;
		Frames(1);
		True(UI_QuestHUD.instance.closing);
	}
}
