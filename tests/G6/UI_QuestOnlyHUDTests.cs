using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_QuestOnlyHUDTests : G6Legacy
{
	[Fact]
	public void SlidesInNewestQuest_CloseSlidesOut()
	{
		foreach (string name in new[] { "Old", "New" })
		{
			var data = New<QuestData>();
			data.questName = name;
			QuestManager.I().quests.Add(new QuestStatus(data));
		}
		View<UI_QuestOnlyHUD>("-modal hudQuests=b/q hudQuests.lbh=b/q{questName:T} hudQuests_offScreen=off hudQuests_onScreen=on",
			p => p.hudQuests_offScreen.localPosition = new Vector3(500, 0, 0));
		var hud = Open<UI_QuestOnlyHUD>();
		var block = hud.hudQuests.transform.parent;
		Frames(1);
		Equal(hud.hudQuests_offScreen.position, block.position);
		hud.QuestShow(true, true);
		Frames(6);
		Equal(hud.hudQuests_onScreen.position, block.position);
		Equal("New", Str(Row(hud.hudQuests.lbh, 0)));
		hud.Close();
		Frames(1);
		False(hud.closing);
		Frames(2);
		True(hud.closing);
	}
}
