using TMPro;
using UnityEngine;
using Xunit;
using Club = Clubhouse;

public class UI_ClubhouseChooser2Tests : G3Test
{
	readonly UI_ClubhouseChooser2 chooser;

	public UI_ClubhouseChooser2Tests()
	{
		Backdrop();
		View<UI_DialogueBubble_WithinModal>(v => (v.isModal, v.text) = (false, Text("text", v.transform)));
		View<UI_ClubhouseChooser2>(v =>
		{
			v.onScreen = Go("on", v.transform).transform;
			(v.offScreen_left = Go("left", v.transform).transform).localPosition = Vector3.left * 2000;
			(v.offScreen_right = Go("right", v.transform).transform).localPosition = Vector3.right * 2000;
			v.clubhouseDeets = List(v.transform, page =>
			{
				Go("npcHook", page);
				Go("oobletHook", page);
				C<TMP_Text>("top/clubhouseName/colour", page);
				C<TMP_Text>("top/oobletName", page);
				Text("desc", page);
			});
		});
		TextLibrary t = lib.textLibrary;
		(t.mossproutsDetails, t.frunbunsDetails, t.peaksnubsDetails, t.mimpinsDetails) = (new[] { "Moss", "", "" }, new[] { "Frunbuns", "", "" }, new[] { "Peaks", "", "cool" }, new[] { "Mim", "", "" });
		lib.oobletLibrary.oobletTemplates = new[] { new OobletStats(), new OobletStats { species = OobletSpecies.bee } };
		lib.oobletLibrary.clubStarterOoblets = new[] { OobletSpecies.bee, OobletSpecies.bee, OobletSpecies.chickadingding, OobletSpecies.bee, OobletSpecies.chickadingding };
		chooser = UIManager.I().GetPanel<UI_ClubhouseChooser2>();
		Frames(10);
	}

	Transform Page(Club c) { return chooser.clubhouseDeets.uiList.items[(int)c].transform; }

	void Shown(Club c, string pitch)
	{
		Frames(10);
		Near(chooser.onScreen.position, Page(c).position);
		Assert.StartsWith(pitch, UI_DialogueBubble_WithinModal.instance.text.text);
	}

	[Fact]
	public void Opens_OnFrunbuns_EachPageFilledIn()
	{
		Shown(Club.frunbuns, "We'd love to have you join Frunbuns!");
		Assert.Same(UINPC.Gat(NPCName.melda).mouth, UI_DialogueBubble_WithinModal.instance.customHk);

		Transform peaks = Page(Club.peaksnubs);
		Assert.Equal(("Peaks", "cool"), (peaks.Find("top/clubhouseName/colour").GetComponent<TMP_Text>().text, peaks.Find("desc").GetComponent<TMP_Text>().text));
		Assert.Same(peaks.Find("npcHook"), UINPC.Gat(NPCName.bazil).transform.parent);
		Assert.Equal("UIOoblet_bee", peaks.Find("oobletHook").GetChild(0).name);
	}

	[Fact]
	public void Tabs_PageThroughClubs_Wrapping()
	{
		Rewired.ReInput.players.GetPlayer(0).SetAxis("NavigateTab", 1);
		Shown(Club.peaksnubs, "Peaksnubs don't do pitches.");
		chooser.ClubhouseUp();
		chooser.ClubhouseUp();
		Shown(Club.mossprouts, "If you like adventure");
		chooser.ClubhouseDown();
		Shown(Club.mimpins, " I don't really know");
		Near(chooser.offScreen_right.position, Page(Club.mossprouts).position);
	}

	[Fact]
	public void Join_WhenConfirmed_SetsTheClub()
	{
		DialogView();
		chooser.Chosen();
		Assert.Equal("Join Frunbuns?", UI_ConfirmationDialog.instance.text.text);
		Assert.False(chooser.closing);

		new GameObject("story").AddComponent<EventChain_Cola_A>();
		UI_ConfirmationDialog.instance.Yes();
		Frames(10);
		Assert.Equal(Club.frunbuns, WorldManager.I().playerClubhouse);
		Assert.True(chooser == null && UI_GenericModal.instance == null && UI_DialogueBubble_WithinModal.instance == null);
	}
}
