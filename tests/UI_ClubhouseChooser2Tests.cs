/*
 * Opens the club chooser and pages through the clubs, each page a list item at its Clubhouse
 * index. Shown waits, then checks that the page sits at the on-screen spot and that the bubble
 * begins with that club's pitch. Joining asks for confirmation and, once confirmed, sets the
 * player's club. It also closes the chooser with its modal and bubble.
 */
using TMPro;
using UnityEngine;
using Xunit;
using Club = Clubhouse;

public class UI_ClubhouseChooser2Tests : UIReadyTest
{
	readonly UI_ClubhouseChooser2 chooser;

	public UI_ClubhouseChooser2Tests()
	{
		// The story's club choice, opened as its event chain opens it.
		chooser = UIManager.I().GetPanel<UI_ClubhouseChooser2>();
		Frames(10);
	}

	/// <summary>
	/// Relies on the list items being in Clubhouse enum order.
	/// </summary>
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
		// Frunbuns' pitch speaks from Melda's mouth hook.
		Assert.Same(UINPC.Gat(NPCName.melda).mouth, UI_DialogueBubble_WithinModal.instance.customHk);

		Transform peaks = Page(Club.peaksnubs);
		Assert.Equal(("Peaksnubs", "The coolest club in Badgetown, or so they say."), (peaks.Find("top/clubhouseName/shadow").GetComponent<TMP_Text>().text, peaks.Find("desc/text").GetComponent<TMP_Text>().text));
		// The coloured name is wrapped letter by letter in colour tags.
		Assert.StartsWith("<color=#FF4C4C>P</color><color=#FFCC33>e</color>", peaks.Find("top/clubhouseName/colour").GetComponent<TMP_Text>().text);
		// Bazil's UI model is parented to the Peaksnubs page's npcHook.
		Assert.Same(peaks.Find("npcHook"), UINPC.Gat(NPCName.bazil).transform.parent);
		Assert.Equal("UIOoblet_chickadingding", peaks.Find("oobletHook").GetChild(0).name);
	}

	[Fact]
	public void TabsAndArrows_PageThroughClubs_Wrapping()
	{
		// Holding NavigateTab at 1 pages right from Frunbuns to Peaksnubs; it is set back to 0
		// before the button clicks.
		Rewired.ReInput.players.GetPlayer(0).SetAxis("NavigateTab", 1);
		Shown(Club.peaksnubs, "Peaksnubs don't do pitches.");
		Rewired.ReInput.players.GetPlayer(0).SetAxis("NavigateTab", 0);
		Click("UIManager/UI/UI_ClubhouseChooser2/next");
		Click("UIManager/UI/UI_ClubhouseChooser2/next");
		// Two nexts from Peaksnubs reach Mossprouts; previous then steps back to Mimpins.
		Shown(Club.mossprouts, "If you like adventure");
		Click("UIManager/UI/UI_ClubhouseChooser2/previous");
		Shown(Club.mimpins, " I don't really know");
		// The page left behind slides off to the right.
		Near(chooser.offScreen_right.position, Page(Club.mossprouts).position);
	}

	[Fact]
	public void Join_WhenConfirmed_SetsTheClub()
	{
		Click("UIManager/UI/UI_ClubhouseChooser2/join");
		Assert.Equal("Join Frunbuns?", UI_ConfirmationDialog.instance.text.text);
		// Asking alone doesn't close the chooser.
		Assert.False(chooser.closing);

		new GameObject("story").AddComponent<EventChain_Cola_A>();
		UI_ConfirmationDialog.instance.Yes();
		Frames(10);
		Assert.Equal(Club.frunbuns, WorldManager.I().playerClubhouse);
		Assert.True(chooser == null && UI_GenericModal.instance == null && UI_DialogueBubble_WithinModal.instance == null);
	}
}
