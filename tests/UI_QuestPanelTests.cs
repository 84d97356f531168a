/*
 * Checks when the quest panel opens: with nothing it stays shut, a daily challenge alone makes it
 * applicable, and a quest opens it. Once open, it shows the quest title and the quest's name and
 * step in the first row.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_QuestPanelTests : CleanLogTest
{
	[Fact]
	public void OpensWithQuestOrChallenge_ListsQuests_CancelCloses()
	{
		var quests = QuestManager.I();
		UI_QuestPanel.OpenIfApplicable();
		False(IsOpen<UI_QuestPanel>());
		// The challenge is cleared again before the quest is added, so the opening below rests on
		// the quest alone.
		quests.dailyChallenges.Add(new QuestManager.DailyChallenge());
		True(UI_QuestPanel.Applicable());
		quests.dailyChallenges.Clear();
		quests.quests.Add(new QuestStatus(Resources.Load<QuestData>("Quests/MailForTheMayor")));
		UI_QuestPanel.OpenIfApplicable();
		var panel = UI_QuestPanel.instance;
		True(panel.questsTitle.activeSelf && IsOpen<UI_QuestPanel>());
		Equal(("Mail for the Mayor", "Pick up the letter"), (Str(Row(panel.qs.lbh, 0), "questName"), Str(Row(panel.qs.lbh, 0), "questStep")));
		True(CancelCloses(panel));
	}
}
