/*
 * Checks the end-of-day ooblet summary built from the herd logs of each region. Herd() wraps one
 * wild ooblet of a given species and rarity in a herd log. Done closes the panel and the generic
 * modal and runs the day summary action.
 */
using Xunit;

public class UI_OobletSummaryTests : OobletsAndFurnitureTest
{
	static HerdLog Herd(OobletSpecies s, int rarity = 0, bool timid = false)
	{
		var oob = Oob("wild", s);
		oob.rarity = (OobletSpeciesData.SpeciesVariation.Rarity)rarity;
		return new HerdLog { ooblets = new[] { oob }, timid = timid };
	}

	[Fact]
	public void OneEntryPerKindAndBiome_Done()
	{
		// The two plain bee herds share a row, the rarity-2 bee gets its own gleamy row and the
		// timid herd gets none. With the chickadingding that makes 3 rows, and Mamoonia's bee adds
		// a fourth.
		RegionLog.Get(SceneTag.newBadgetown_whitebox).herdLogs = new[] { Herd(OobletSpecies.bee), Herd(OobletSpecies.bee), Herd(OobletSpecies.chickadingding), Herd(OobletSpecies.bee, 2), Herd(OobletSpecies.bee, 1, true) };
		(RegionLog.Get(SceneTag.mamoonia).herdLogs, QuestManager.I().mamoonia_state) = (new[] { Herd(OobletSpecies.bee) }, EventChain_Mamoonia.EventState.notStarted + 1);
		// Only bees are logged as seen, so the chickadingding row reads "?".
		Stats.LoggedOoblet.LogSeen(Oob("", OobletSpecies.bee));
		UIManager.I().GetPanel<UI_GenericModal>(null, 2);
		var panel = Get<UI_OobletSummary>();
		panel.Init();
		Frames(3);
		var rows = panel.lbh.uiList.items;
		Assert.Equal((4, "Bee", "?", "Mamoonia", true), (rows.Length, rows[0].transform.Find("oobletName").GetComponent<ContainedText>().text, rows[1].transform.Find("oobletName").GetComponent<ContainedText>().text, rows[3].transform.Find("oobletRegion").GetComponent<ContainedText>().text, On(rows[2], "gleamy")));
		Assert.Contains("Bee</color>", rows[2].transform.Find("oobletName").GetComponent<ContainedText>().text);
		int carriedOn = 0;
		// Counts how often done hands on to the day summary; exactly once is expected.
		UI_DaySummary.action += () => carriedOn++;
		Click("UIManager/UI/UI_OobletSummary/done");
		Assert.True((panel == null || panel.closing) && UI_GenericModal.instance == null && carriedOn == 1);
	}
}
