/*
 * Walks one order on the quest board through refusal, acceptance, delivery and cancel. The board's
 * contents are set directly in WorldManager before the panel is built.
 */
using TMPro;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class QuestBoardQuestsComponentTests : SpawnedPlayerTest
{
	[Fact]
	public void OrdersAreShown_Accepted_Delivered_Dropped()
	{
		Scheme(DeveloperSettings.ControlScheme.keyboardAndMouse);
		var caroot = Item("Caroot");
		var order = new QuestBoardQuest { wanted_itm = new[] { caroot }, wanted_amt = new[] { 2 }, payment = 50 };
		var taken = new QuestBoardQuest { wanted_itm = new[] { caroot }, wanted_amt = new[] { 1 } };
		WorldManager.I().questBoardQuests.AddRange(new[] { order, taken });
		// Three accepted orders reach the limit shown as 3, so the first click on the open order
		// is refused until questBoardTier is raised to 1.
		for (int i = 0; i < 3; i++) WorldManager.I().questBoardQuests.Add(new QuestBoardQuest { wanted_itm = new[] { caroot }, wanted_amt = new[] { 1 }, accepted = true });
		UIManager.I().GetPanel<UI_QuestBoardQuests>().Init();
		var board = UI_QuestBoardQuests.instance.questBoardComponent;
		GameObject Row() => board.questsLbh.uiList.items[0];
		Contains("<color=#FFC02B>3</color>", board.maxNumberText.text);
		Equal("2 Caroot", Row().transform.Find("itmName").GetComponent<TMP_Text>().text);
		Click(Row());
		Equal("You've already accepted 3 of these!", InfoShown());
		UI_InfoDialog.instance.End();
		WorldManager.I().questBoardTier = 1;
		Click(Row());
		Yes();
		True(order.accepted && Row().transform.Find("stateBox/active").gameObject.activeSelf);
		Inv().Add(caroot, 2);
		Click(Row());
		Equal("Deliver goods and receive payment?", Asked());
		Yes();
		Equal(50, IM.money);
		// Delivery takes the paid order off the list, from 5 to 4. The right-click then cancels
		// the order now at the top, leaving 3.
		Equal(4, WorldManager.I().questBoardQuests.Count);
		Click(Row(), true);
		Equal("Cancel order?", Asked());
		Yes();
		Equal(3, WorldManager.I().questBoardQuests.Count);
	}
}
