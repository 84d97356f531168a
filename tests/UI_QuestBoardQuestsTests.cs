/*
 * Checks the quest board's order list. One accepted order for 2 Eggs shows as "2 Eggs" with the
 * active marker. With its button selected, MenuAction asks to cancel the order, confirming
 * rebuilds the list, and Cancel closes the panel.
 */
using static Xunit.Assert;

public class UI_QuestBoardQuestsTests : CleanLogTest
{
	[Xunit.Fact]
	public void ListsOrders_MenuActionCancels_CancelCloses()
	{
		WorldManager.I().questBoardQuests.Add(new QuestBoardQuest { wanted_itm = new[] { FullItemLibrary.Get().GetItem("Eggs") }, wanted_amt = new[] { 2 }, accepted = true });
		var panel = Open<UI_QuestBoardQuests>();
		panel.Init();
		var list = panel.questBoardComponent.questsLbh;
		Equal("2 Eggs", Str(Row(list, 0), "itmName"));
		True(On(Row(list, 0), "stateBox/active"));
		// MenuAction is pressed with the row's button selected and a few frames settled, so it
		// acts on that order.
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(Row(list, 0).Find("btn").gameObject);
		Frames(3);
		Press("MenuAction");
		Equal("Cancel order?", UI_ConfirmationDialog.instance.text.text);
		Tap(UI_ConfirmationDialog.instance, "box/yuh");
		Equal(2, list.uiList.items.Length);
		True(CancelCloses(panel));
	}
}
