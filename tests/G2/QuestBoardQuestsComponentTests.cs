using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class QuestBoardQuestsComponentTests : G2OldTest
{
	[Fact]
	public void OrdersAreShown_Accepted_Delivered_Dropped()
	{
		Scheme(DeveloperSettings.ControlScheme.keyboardAndMouse);
		lib.questLibrary = New<QuestLibrary>();
		lib.questLibrary.plennysAcceptQuestStartNum = lib.questLibrary.plennysAcceptQuestPerTier = 1;
		lib.questLibrary.questTierColours = new[] { new QuestLibrary.ColourPair() };
		var turnip = Item("turnip");
		var order = new QuestBoardQuest { wanted_itm = new[] { turnip }, wanted_amt = new[] { 2 }, payment = 50 };
		var taken = new QuestBoardQuest { wanted_itm = new[] { turnip }, wanted_amt = new[] { 1 }, accepted = true };
		WorldManager.I().questBoardQuests.AddRange(new[] { order, taken });
		var board = new GameObject("board").AddComponent<QuestBoardQuestsComponent>();
		board.questsLbh = List(board.transform, "stateBox/active", "stateBox/ready");
		Transform row = board.questsLbh.uiList.sourceItem.transform;
		foreach (string t in new[] { "itmName", "value", "from" }) Kid<TMP_Text>(row, t);
		foreach (string i in new[] { "btn", "btn/payment_bg", "btn/itm_bg", "btn/itm_bg/itmIcon" }) Kid<Image>(row, i);
		Kid<ToolTippableUI>(row, "btn");
		board.maxNumberText = Kid<TMP_Text>(board.transform, "max");
		GameObject Row() => board.questsLbh.uiList.items[0];
		board.Init();
		Contains("<color=#FFC02B>1</color>", board.maxNumberText.text);
		Equal("2 turnip", Row().GetComponentInChildren<TMP_Text>().text);
		Click(Row());
		Equal("You've already accepted 1 of these!", InfoShown());
		WorldManager.I().questBoardTier = 1;
		Click(Row());
		Yes();
		True(order.accepted && Row().transform.Find("stateBox/active").gameObject.activeSelf);
		Inv().Add(turnip, 2);
		Click(Row());
		Equal("Deliver goods and receive payment?", Asked());
		Yes();
		Equal(50, IM.money);
		Equal(new[] { taken }, WorldManager.I().questBoardQuests);
		Click(Row(), true);
		Equal("Cancel order?", Asked());
		Yes();
		Empty(WorldManager.I().questBoardQuests);
	}
}
