/*
 * Logs a day's actions, opens the day summary as sleeping does, and skips its intro with Cancel.
 * One test reads each stat row's label, xp, item list and colour, then the level and xp reached.
 * The other presses done and checks the night's rollover. The log is cleared, counters and daily
 * challenges are set, and a building task moves on. The level-up panel lists the new task before
 * the ooblet summary opens.
 */
using System.Linq;
using TMPro;
using TownProjects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Act = Stats.ActionType;

public class UI_DaySummaryTests : UIReadyTest
{
	UI_DaySummary summary;

	// The day's log, then the summary as going to sleep opens it.
	void Open()
	{
		// The wildlands challenge is set to end on day 99999, far past any day these tests reach.
		QuestManager.I().wildlandsC = new WildlandsChallenge { endsOnDay = 99999 };
		Stats.Statistics.I().LogAction(Act.moneyEarned, 3500);
		// Three berries and four carrots, 7 crops in all.
		foreach (var (name, n) in new[] { ("berry", 3), ("carrot", 4) })
			Stats.Statistics.I().Log(Act.harvestCrop_specific, n, Item(name), 0);
		summary = UIManager.I().GetPanel<UI_DaySummary>();
		Frames(2);
		Press("Cancel");
		Frames(40);
	}

	static string T(Transform t, string path) { return t.Find(path).GetComponent<TMP_Text>().text; }

	[Fact]
	public void ShowsEachStat_AndLevelsUp()
	{
		Open();
		var rows = summary.list.uiList.items.Select(i => i.transform).ToArray();
		// The first row shows the 3500 gummies logged above with 350 xp.
		Assert.Equal("Gummies earned: <color=#332B4B>3500</color> + 350 xp", T(rows[0], "stat/label/text") + " " + T(rows[0], "stat/xp"));
		// Row 3 sums the two harvests to 7 and lists each crop with its count.
		Assert.Equal("Crops harvested: <color=#332B4B>7</color> + 18 xp", T(rows[3], "stat/label/text") + " " + T(rows[3], "stat/xp"));
		Assert.Equal(new[] { "berry x3", "carrot x4" }, rows[3].GetComponentInChildren<ListBehaviourHandler>().uiList.items.Select(d => d.GetComponentInChildren<Image>().sprite.name + " " + T(d.transform, "num")));
		Assert.Equal((summary.colors[0], HelperMonkey.HexToColor(0x4643AE)), (rows[0].Find("stat").GetComponent<Image>().color, rows[1].Find("stat").GetComponent<Image>().color));
		// The gummies earned the gummy earner badge: its row shows the badge, without a number.
		Assert.Equal("Badges earned: <color=#332B4B>1</color> + 10 xp", T(rows[8], "stat/label/text") + " " + T(rows[8], "stat/xp"));
		Assert.Equal("badge_gummyEarner ", string.Join(",", rows[8].GetComponentInChildren<ListBehaviourHandler>().uiList.items.Select(d => d.GetComponentInChildren<Image>().sprite.name + " " + T(d.transform, "num"))));
		// The xp earned lifts the player to level 2 with 28 xp toward the next, and the done
		// tooltip is shown.
		Assert.Equal((2, 28f, "2", true), (InventoryManager.I().PlayerLevel, InventoryManager.I().playerXP, summary.levelText.text, summary.doneTooltip.activeSelf));
	}

	[Fact]
	public void Done_RollsToNextDay_ShowsLevelUps_ThenTheOoblets()
	{
		TownProjectState build = TownProjectState.Get(TownProjectTag.reconstitooterNew);
		(build.Status, build.daysInStatus) = (TownProjectStatus.constructionStarted, 1);
		TownProjectState.Get(TownProjectTag.houseFixUp0).Status = TownProjectStatus.done;
		// Only the scanner is made available, so it is the single new task listed.
		TownProjectState.Get(TownProjectTag.scanner).Status = TownProjectStatus.available;
		QuestManager.I().pantsabearHill_state = EventChain_PantsabearHill.EventState.done;
		new GameObject("chain").AddComponent<EventChain_Dirigible>();
		ItemLibrary.Get().allRecipes[1].Unlock();
		Open();
		Click("UIManager/UI/UI_DaySummary/done");

		// The rollover clears the actions logged since sleeping.
		Assert.Empty(Stats.Statistics.I().loggedActionsSinceSleep);
		Assert.Equal((1, 1, 2), (GameManager.I().overnightSleepCounter, QuestManager.I().tippytopBecomeActiveAfterSleepCount, QuestManager.I().dailyChallenges.Count));
		Assert.Equal((TownProjectStatus.doneTimer, 1), (build.status, build.daysInStatus));
		// Unity's null check shows the summary destroyed after done.
		Assert.True(summary == null);
		Assert.Equal(("There are new tinstle tasks:", "Build a scanner"), (UI_PlayerLevelUp.instance.msg.text, T(UI_PlayerLevelUp.instance.lbh.uiList.items.Single().transform, "btn/bg/taskName_container/text")));

		Click("UIManager/UI/UI_PlayerLevelUp/done");
		// Closing the level-up panel opens the ooblet summary.
		Assert.True(UI_PlayerLevelUp.instance == null && UI_OobletSummary.instance != null);
	}
}
