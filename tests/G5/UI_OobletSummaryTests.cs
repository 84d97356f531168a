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

	UI_OobletSummary Summary()
	{
		data.oobletLibrary.oobletTemplates = new[] { Oob("", OobletSpecies.bee), Oob("", OobletSpecies.chickadingding) };
		RegionLog.Get(SceneTag.newBadgetown_whitebox).herdLogs = new[] { Herd(OobletSpecies.bee), Herd(OobletSpecies.bee), Herd(OobletSpecies.chickadingding), Herd(OobletSpecies.bee, 2), Herd(OobletSpecies.bee, 1, true) };
		RegionLog.Get(SceneTag.mamoonia).herdLogs = new[] { Herd(OobletSpecies.bee) };
		data.oobletLibrary.sceneBiomes = new[] { new OobletLibrary.SceneBiome { scene = SceneTag.mamoonia, biome = Biome.mamoonia } };
		Stats.LoggedOoblet.LogSeen(Oob("", OobletSpecies.bee));
		View<UI_GenericModal>();
		Open<UI_GenericModal>();
		View<UI_OobletSummary>("", r => (r.GetComponent<UI_OobletSummary>().lbh, r.GetComponent<UI_OobletSummary>().gleamyTextColor) = (List(r, "list", "gleamy hk oobletName:C oobletRegion:C"), Color.red));
		return Open<UI_OobletSummary>(s => s.Init());
	}

	[Fact]
	public void OneEntryPerKindAndBiome_Done()
	{
		var rows = Summary().lbh.uiList.items;
		Assert.Equal((3, "bee", "?", "<color=#FF0000>bee</color>", "badgetown", true), (rows.Length, Txt(rows[0].transform, "oobletName"), Txt(rows[1].transform, "oobletName"), Txt(rows[2].transform, "oobletName"), Txt(rows[0].transform, "oobletRegion"), On(rows[2].transform, "gleamy")));
		UI_OobletSummary.instance.BeginInstantClose();
		QuestManager.I().mamoonia_state = EventChain_Mamoonia.EventState.notStarted + 1;
		var panel = Summary();
		Assert.Equal("mamoonia", Txt(Row(panel.lbh, 3).transform, "oobletRegion"));
		Assert.Equal(Row(panel.lbh, 1).transform.Find("hk"), panel.drawThese[1].oobletStats.UIOoblet(4, false, true).transform.parent);
		int carriedOn = 0;
		UI_DaySummary.action += () => carriedOn++;
		panel.DoneBtn();
		Assert.True(panel.closing && UI_GenericModal.instance.closing && carriedOn == 1);
	}
}
