/*
 * Checks the wildlands panel. Panel sets the level, points and an optional challenge with its
 * target and end day, then opens and initialises. Tests cover the challenge text and level meter,
 * the seed box and seed hand-in, and completing a challenge that levels up and rewards. They also
 * cover cancelling a challenge.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static WildlandsChallenge.WildlandsChallengeType;
using static Xunit.Assert;

public class UI_WildlandsTests : SceneObjectTest
{
	QuestManager quests;

	UI_Wildlands Panel(WildlandsChallenge.WildlandsChallengeType? type, int level = 0, float points = 30, int target = 3)
	{
		WorldManager.I().wildlandsLevel = level;
		WorldManager.I().wildlandsPoints = points;
		quests = QuestManager.I();
		// A null type leaves no challenge.
		quests.wildlandsC = type == null ? null : new WildlandsChallenge { wildlandsChallengeType = type.Value, targetAmount = target, endsOnDay = 3 };
		var panel = Open<UI_Wildlands>();
		panel.Init();
		Frames(3);
		return panel;
	}

	static string Shown(UI_Wildlands p) => string.Join("|", p.curLevel.text, p.nextLevel.text, p.points.text, p.rewardName2.text, Str(p.endsSoon.transform));

	[Fact]
	public void Init_ShowsChallengeAndMeter()
	{
		var p = Panel(waterPlants);
		Equal("Water 3 wilted plants", p.challengeHeader.text);
		// Level 0 shows "Level 1" with next "Level 2", and 30 of 100 points.
		Equal("Level 1|Level 2|30/100|Spicyspear Scrub|This challenge will end in 3 days", Shown(p));
		// An unmet challenge cannot be handed in but can be cancelled.
		True(p.doneChallengeBtn.IsDisabled() && !p.cancelChallengeBtn.IsDisabled());
		quests.wildlandsC = null;
		WorldManager.I().wildlandsLevel = 2;
		p.Init();
		// Level 2 shows "Level 3|Level 4", so the shown level is one above the stored one.
		StartsWith("Level 3|Level 4|30/100|Star Trinket|", Shown(p));
	}

	[Fact]
	public void SeedSlotAndSeedHandIn()
	{
		var seed = FullItemLibrary.Get().GetItem("CarootSeed");
		QuestManager.I().wildlandsBoxCell.SetItemAndQuantity(seed, 1);
		var p = Panel(giveSeed);
		// Picking the deposit slot returns the seed to the player and empties the box.
		Pick(p.deposit_lbh, 0);
		True(InventoryManager.PlayerInv().HasItem(seed) && quests.wildlandsBoxCell.IsEmpty());
		quests.wildlandsBoxCell.SetItemAndQuantity(seed, 1);
		Tap(p, "doneButton/done");
		// Done only asks first; the challenge is marked done, and the box emptied, after
		// confirming.
		False(quests.wildlandsC.done);
		Tap(UI_ConfirmationDialog.instance, "box/yuh");
		True(quests.wildlandsC.done && quests.wildlandsBoxCell.IsEmpty());
	}

	[Fact]
	public void Done_AddsPoints_LevelUpRewards()
	{
		// Level 1 with 90 points and a target of 0, so done is accepted at once.
		var p = Panel(waterPlants, 1, 90, 0);
		Tap(p, "doneButton/done");
		True(quests.wildlandsC.done && p.noChallengeContainer.activeSelf);
		// The stored level becomes 2 with 15 points left, shown after the level-up as "Level 3" on
		// both the panel and the level-up message.
		Equal("2,15", WorldManager.I().wildlandsLevel + "," + WorldManager.I().wildlandsPoints);
		Frames(20);
		Equal("Level 3|Level 3", p.curLevel.text + "|" + UI_PlayerLevelUp.instance.msg.text);
		Tap(UI_PlayerLevelUp.instance, "done");
		True(IsOpen<UI_JunkGet_Simple>());
		// After the level-up and item dialogs, the player holds 3 Honey.
		Equal(3, InventoryManager.PlayerInv().NumberOfThisItem(FullItemLibrary.Get().GetItem("Honey")));
	}

	[Fact]
	public void CancelBtn_DropsTheChallenge()
	{
		var said = new List<string>();
		OobletManager.I().hidingWildlandsOoblet = new OobletStats { species = OobletSpecies.bee };
		new GameObject("camera").AddComponent<CameraLerp>();
		var p = Panel(findOoblet);
		quests.broadcastAction += said.Add;
		// The spawn spot name becomes the "remove_cave" message broadcast on cancel.
		quests.wildlandsC.findOobSpawnSpot = "cave";
		Tap(p, "cancelButton/cancel");
		Tap(UI_ConfirmationDialog.instance, "box/yuh");
		Equal(new[] { "remove_cave" }, said);
		// Cancelling clears the challenge and the hiding ooblet and shows the no-challenge view.
		True(quests.wildlandsC == null && OobletManager.I().hidingWildlandsOoblet == null && p.noChallengeContainer.activeSelf);
		// Cancel from dialogue state still closes the panel and returns to normal.
		GameManager.I().TransitionState(GameManager.GameState.dialogue);
		Frames(3);
		Press("Cancel");
		True(p.closing && GameManager.I().InNormalState());
	}
}
