using System.Linq;
using TownProjects;
using Xunit;
using static Xunit.Assert;
using static TownProjects.TownProjectTag;

public class UI_TinstleTasks_NewTests : G7Legacy
{
	UI_TinstleTasks_New Tasks(bool sort)
	{
		Task(scanner, TownProjectStatus.done);
		Task(dirigible, TownProjectStatus.activeSeen);
		Task(balloonUpgrade, TownProjectStatus.available, 5);
		Task(nullwhereTower, TownProjectStatus.hidden);
		Task(houseFixUp0, TownProjectStatus.available);
		TaskList(scanner, dirigible, balloonUpgrade, nullwhereTower, houseFixUp0).sort = sort;
		var list = Open<UI_TinstleTasks_New>();
		list.Init();
		return list;
	}

	[Fact]
	public void Init_ListsTasksByStatus()
	{
		var rows = Tasks(true).lbh.uiList.items.Select(r => r.transform).ToArray();
		Equal(new[] { "do dirigible|active", "do houseFixUp0|available", "do balloonUpgrade|locked", "?|hidden", "do scanner|complete" }, rows.Select(Shows));
		Equal(Colors[3], rows[3].Find("btn/bg").GetComponent<UnityEngine.UI.Image>().color);
	}

	[Fact]
	public void SubmitShowsTheTask_CancelCloses()
	{
		Prompts();
		var list = Tasks(false);
		Frames(3);
		list.lbh.Submit(Row(list.lbh, 2));
		list.lbh.Submit(Row(list.lbh, 3));
		True(UI_TinstleTaskInitiate.instance == null);
		list.lbh.Submit(Row(list.lbh, 1));
		var prompt = UI_TinstleTaskInitiate.instance;
		Equal("do dirigible", prompt.tpheader.text);
		True(!prompt.transform.Find("buttons").gameObject.activeSelf && prompt.beaconMsg.activeSelf);
		Press("Cancel");
		True(prompt.closing && !list.closing);
		Press("Cancel");
		True(list.closing);
	}
}
