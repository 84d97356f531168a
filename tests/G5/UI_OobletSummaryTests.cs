using UnityEngine;
using Xunit;

public class UI_OobletSummaryTests : G5Test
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
		data.oobletLibrary.oobletTemplates = new[] { Oob("", OobletSpecies.bee), Oob("", OobletSpecies.chickadingding) };
		data.oobletLibrary.sceneBiomes = new[] { new OobletLibrary.SceneBiome { scene = SceneTag.mamoonia, biome = Biome.mamoonia } };
		RegionLog.Get(SceneTag.newBadgetown_whitebox).herdLogs = new[] { Herd(OobletSpecies.bee), Herd(OobletSpecies.bee), Herd(OobletSpecies.chickadingding), Herd(OobletSpecies.bee, 2), Herd(OobletSpecies.bee, 1, true) };
		(RegionLog.Get(SceneTag.mamoonia).herdLogs, QuestManager.I().mamoonia_state) = (new[] { Herd(OobletSpecies.bee) }, EventChain_Mamoonia.EventState.notStarted + 1);
		Stats.LoggedOoblet.LogSeen(Oob("", OobletSpecies.bee));
		View<UI_GenericModal>();
		Open<UI_GenericModal>();
		View<UI_OobletSummary>("", r => (r.GetComponent<UI_OobletSummary>().lbh, r.GetComponent<UI_OobletSummary>().gleamyTextColor) = (List(r, "list", "gleamy hk oobletName:C oobletRegion:C"), Color.red));
		var panel = Open<UI_OobletSummary>(s => s.Init());
		var rows = panel.lbh.uiList.items;
		Assert.Equal((4, "bee", "?", "<color=#FF0000>bee</color>", "mamoonia", true), (rows.Length, Txt(rows[0], "oobletName"), Txt(rows[1], "oobletName"), Txt(rows[2], "oobletName"), Txt(rows[3], "oobletRegion"), On(rows[2], "gleamy")));
		int carriedOn = 0;
		UI_DaySummary.action += () => carriedOn++;
		panel.DoneBtn();
		Assert.True(panel.closing && UI_GenericModal.instance.closing && carriedOn == 1);
	}
}
