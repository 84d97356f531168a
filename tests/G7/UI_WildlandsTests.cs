using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;
using static WildlandsChallenge.WildlandsChallengeType;

public class UI_WildlandsTests : G7Legacy
{
	readonly Reward lamp = new Reward { rewardType = Reward.RewardType.item, item = Item<CollectableItem>("lamp") };
	QuestManager quests;

	UI_Wildlands Panel(WildlandsChallenge.WildlandsChallengeType? type, int level = 0, float points = 30, int target = 3)
	{
		var lib = Lib<WildlandsSystemLibrary>();
		lib.rewards = new Reward[11];
		lib.rewards[3] = lamp;
		lib.spicyAreaUnlockLevel = 3;
		WorldManager.I().wildlandsLevel = level;
		WorldManager.I().wildlandsPoints = points;
		quests = QuestManager.I();
		quests.wildlandsC = type == null ? null : new WildlandsChallenge { wildlandsChallengeType = type.Value, targetAmount = target, endsOnDay = 3 };
		var v = View<UI_Wildlands>();
		v.deposit_lbh = List(v, "slot", row => Add<Image>(Add<ToolTippableUI>(Add<AltButtonJuice2>(Add<Button>(row, "btn"), ""), ""), "icon"));
		v.oobletList = Add<OobletListRenderer>(Add<MyContentSizeFitter>(v, "oobs"), "list");
		v.oobletList.list = List(v, "oobs/list", row => { });
		v.oobletList.prefab = new GameObject("oob");
		v.oobletList.gameObject.SetActive(false);
		v.speeeed = 50;
		var panel = Open<UI_Wildlands>();
		panel.Init();
		Frames(3);
		return panel;
	}

	static string Shown(UI_Wildlands p) => string.Join("|", p.curLevel.text, p.nextLevel.text, p.points.text, p.rewardName2.text, Said(p.endsSoon.transform));

	[Fact]
	public void Init_ShowsChallengeAndMeter()
	{
		var p = Panel(waterPlants);
		Equal("Water 3 wilted plants", p.challengeHeader.text);
		Equal("Level 1|Level 2|30/100|Spicyspear Scrub|This challenge will end in 3 days", Shown(p));
		True(p.doneChallengeBtn.IsDisabled() && !p.cancelChallengeBtn.IsDisabled());
		quests.wildlandsC = null;
		WorldManager.I().wildlandsLevel = 1;
		p.Init();
		StartsWith("Level 2|Level 3|30/100|lamp|", Shown(p));
	}

	[Fact]
	public void SeedSlotAndSeedHandIn()
	{
		Confirmations();
		var seed = Item<SeedItem>("seed");
		QuestManager.I().wildlandsBoxCell.SetItemAndQuantity(seed, 1);
		var p = Panel(giveSeed);
		p.deposit_lbh.Submit(Row(p.deposit_lbh, 0));
		True(InventoryManager.PlayerInv().HasItem(seed) && quests.wildlandsBoxCell.IsEmpty());
		quests.wildlandsBoxCell.SetItemAndQuantity(seed, 1);
		p.DoneBtn();
		False(quests.wildlandsC.done);
		UI_ConfirmationDialog.instance.Yes();
		True(quests.wildlandsC.done && quests.wildlandsBoxCell.IsEmpty());
	}

	[Fact]
	public void Done_AddsPoints_LevelUpRewards()
	{
		View<UI_JunkGet_Simple>();
		View<UI_GenericModal>();
		View<UI_PlayerLevelUp>();
		var p = Panel(waterPlants, 1, 90, 0);
		p.DoneBtn();
		True(quests.wildlandsC.done && p.noChallengeContainer.activeSelf);
		Equal("2,15", WorldManager.I().wildlandsLevel + "," + WorldManager.I().wildlandsPoints);
		Frames(20);
		Equal("Level 3|Level 3", p.curLevel.text + "|" + UI_PlayerLevelUp.instance.msg.text);
		UI_PlayerLevelUp.instance.DoneBtn();
		True(InventoryManager.PlayerInv().HasItem((CollectableItem)lamp.item));
		Equal("A rare item can now be found in the Wildlands!", UIManager.I().alertQueue[0].msg);
	}

	[Fact]
	public void CancelBtn_DropsTheChallenge()
	{
		Confirmations();
		var said = new List<string>();
		OobletManager.I().hidingWildlandsOoblet = new OobletStats();
		new GameObject("camera").AddComponent<CameraLerp>();
		var p = Panel(findOoblet);
		quests.broadcastAction += said.Add;
		quests.wildlandsC.findOobSpawnSpot = "cave";
		p.CancelBtn();
		UI_ConfirmationDialog.instance.Yes();
		Equal(new[] { "remove_cave" }, said);
		True(quests.wildlandsC == null && OobletManager.I().hidingWildlandsOoblet == null && p.noChallengeContainer.activeSelf);
		GameManager.I().TransitionState(GameManager.GameState.dialogue);
		Frames(3);
		Press("Cancel");
		True(p.closing && GameManager.I().InNormalState());
	}
}
