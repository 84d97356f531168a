using Xunit;
using static Xunit.Assert;

public class UI_QuestPanelTests : G6Legacy
{
	[Fact]
	public void OpensWithQuestOrChallenge_ListsQuests_CancelCloses()
	{
		View<UI_QuestPanel>("questsTitle qs=q qs.lbh=q{questName:T questStep:T} dc=d dc.lbh=d");
		var quests = QuestManager.I();
		UI_QuestPanel.OpenIfApplicable();
		False(IsOpen<UI_QuestPanel>());
		quests.dailyChallenges.Add(new QuestManager.DailyChallenge());
		True(UI_QuestPanel.Applicable());
		quests.dailyChallenges.Clear();
		var quest = New<QuestData>();
		quest.questName = "Find Bob";
		quests.quests.Add(new QuestStatus(quest));
		UI_QuestPanel.OpenIfApplicable();
		var panel = UI_QuestPanel.instance;
		True(panel.questsTitle.activeSelf && !panel.dc.gameObject.activeSelf);
		Equal("Find Bob", Str(Row(panel.qs.lbh, 0)));
		True(CancelCloses(panel));
	}
}
