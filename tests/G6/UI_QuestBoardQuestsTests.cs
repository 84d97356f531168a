using static Xunit.Assert;

public class UI_QuestBoardQuestsTests : G6Legacy
{
	[Xunit.Fact]
	public void ListsOrders_MenuActionCancels_CancelCloses()
	{
		(data.questLibrary = New<QuestLibrary>()).questTierColours = new[] { new QuestLibrary.ColourPair() };
		WorldManager.I().questBoardQuests.Add(new QuestBoardQuest { wanted_itm = new[] { Item("bean") }, wanted_amt = new[] { 2 } });
		View<UI_QuestBoardQuests>("questBoardComponent=q questBoardComponent.maxNumberText=m questBoardComponent.questsLbh=q/l"
			+ "{stateBox/active stateBox/ready itmName:T value:T from:T btn:I,B btn/payment_bg:I btn/itm_bg/itmIcon:I btn/itm_bg:I tip:G}");
		var panel = Open<UI_QuestBoardQuests>();
		panel.Init();
		var list = panel.questBoardComponent.questsLbh;
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(Row(list, 0).Find("btn").gameObject);
		Frames(3);
		Press("MenuAction");
		Equal("Cancel order?", UI_ConfirmationDialog.instance.text.text);
		UI_ConfirmationDialog.instance.Yes();
		Empty(list.uiList.items);
		True(CancelCloses(panel));
	}
}
