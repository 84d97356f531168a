/*
 * With two quests, the HUD block starts at its off-screen mark with both listed. QuestShow(true,
 * true) slides it to the on-screen mark, listing only the newest quest, the one added last. Close
 * waits for the slide out: closing is false after one frame and true two frames later.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_QuestOnlyHUDTests : CleanLogTest
{
	[Fact]
	public void SlidesInNewestQuest_CloseSlidesOut()
	{
		foreach (string quest in new[] { "Quests/MendTheBridge", "Quests/MailForTheMayor" })
			QuestManager.I().quests.Add(new QuestStatus(Resources.Load<QuestData>(quest)));
		var hud = Open<UI_QuestOnlyHUD>();
		var block = hud.hudQuests.transform.parent;
		Frames(1);
		Equal(hud.hudQuests_offScreen.position, block.position);
		Equal(2, hud.hudQuests.lbh.uiList.items.Length);
		hud.QuestShow(true, true);
		Frames(6);
		Equal(hud.hudQuests_onScreen.position, block.position);
		Equal(("Mail for the Mayor", "Pick up the letter"), (Str(Row(hud.hudQuests.lbh, 0), "questName"), Str(Row(hud.hudQuests.lbh, 0), "questStep")));
		Single(hud.hudQuests.lbh.uiList.items);
		hud.Close();
		Frames(1);
		False(hud.closing);
		Frames(2);
		True(hud.closing);
	}
}
