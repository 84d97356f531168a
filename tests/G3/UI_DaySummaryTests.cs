using System.Linq;
using TMPro;
using TownProjects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Act = Stats.ActionType;
using Day = GameManager.DayTag;

public class UI_DaySummaryTests : G3Test
{
	UI_DaySummary summary;

	public UI_DaySummaryTests()
	{
		Backdrop();
		View<UI_DaySummary>(v =>
		{
			(v.actionsToCheck, v.specifyActions) = (new[] { Act.moneyEarned, Act.harvestCrop_specific, Act.winBattle }, new[] { false, true, false });
			(v.colors, v.xpPerStat) = (new[] { Color.red, Color.green, Color.blue }, new[] { 0.1f, 2.5f, 5f });
			v.list = List(v.transform, row =>
			{
				C<TMP_Text>("stat/xp", row);
				Text("stat/label", row).container = (RectTransform)Go("stat", row, typeof(Image)).transform;
				List(Go("stat_details", row).transform, d => { C<Image>("sprite", d); C<TMP_Text>("num", d); });
			});
			(v.xpText_total, v.levelText, v.meter) = (C<TMP_Text>("xp", v.transform), C<TMP_Text>("level", v.transform), C<UI_LinearMeter>("meter", v.transform));
			(v.scroller, v.doneTooltip) = (C<SimpleScroller2>("scroll", v.transform), Go("done", v.transform));
		});
		lib.numberlibrary.xpCaps = new[] { 10, 20, 30 };
		QuestManager.I().wildlandsC = new WildlandsChallenge { endsOnDay = 99999 };
	}

	void Open()
	{
		Stats.Statistics.I().LogAction(Act.moneyEarned, 120);
		foreach (var (name, n) in new[] { ("berry", 3), ("carrot", 4) })
			Stats.Statistics.I().Log(Act.harvestCrop_specific, n, Item(name), 0);
		summary = UIManager.I().GetPanel<UI_DaySummary>();
		Frames(2);
		Press("Cancel");
		Frames(8);
	}

	[Fact]
	public void ShowsEachStat_AndLevelsUp()
	{
		Open();
		var rows = summary.list.uiList.items.Select(i => i.transform).ToArray();
		string T(Transform t, string path) => t.Find(path).GetComponent<TMP_Text>().text;
		Assert.Equal("Gummies earned: <color=#332B4B>120</color> + 12 xp", T(rows[0], "stat/label") + " " + T(rows[0], "stat/xp"));
		Assert.Equal("Crops harvested: <color=#332B4B>7</color> + 18 xp", T(rows[1], "stat/label") + " " + T(rows[1], "stat/xp"));
		Assert.Equal(new[] { "berry x3", "carrot x4" }, rows[1].GetComponentInChildren<ListBehaviourHandler>().uiList.items.Select(d => d.GetComponentInChildren<Image>().sprite.name + " " + T(d.transform, "num")));
		Assert.Equal((Color.red, HelperMonkey.HexToColor(0x4643AE)), (rows[0].GetComponentInChildren<Image>().color, rows[2].GetComponentInChildren<Image>().color));
		Assert.Equal((2, 0f, "2", true), (InventoryManager.I().PlayerLevel, InventoryManager.I().playerXP, summary.levelText.text, summary.doneTooltip.activeSelf));
	}

	[Fact]
	public void Confirm_RollsToNextDay_ShowsLevelUps()
	{
		TasksView();
		View<UI_PlayerLevelUp>(v => (v.msg, v.lbh) = (C<TMP_Text>("msg", v.transform), List(v.transform)));
		var well = New<TownProject>();
		well.daysToBuild = 1;
		lib.worldLibrary.townProjects = new[] { well };
		TownProjectState state = TownProjectState.Get(well.tag);
		(state.Status, state.daysInStatus) = (TownProjectStatus.constructionStarted, 1);
		QuestManager.I().pantsabearHill_state = EventChain_PantsabearHill.EventState.done;
		new GameObject("chain").AddComponent<EventChain_Dirigible>();
		Open();
		Press("Select");

		Assert.Empty(Stats.Statistics.I().loggedActionsSinceSleep);
		Assert.Equal((1, 1), (GameManager.I().overnightSleepCounter, QuestManager.I().tippytopBecomeActiveAfterSleepCount));
		Assert.Equal((TownProjectStatus.doneTimer, 1), (state.status, state.daysInStatus));
		Assert.Equal((true, "Great job!"), (summary.closing, UI_PlayerLevelUp.instance.msg.text));
	}
}
