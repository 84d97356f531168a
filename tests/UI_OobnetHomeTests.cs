/*
 * Checks the browser home page and leaving it. The logo's first letter is coloured and the
 * petition button is labelled, while the tabs stay hidden. Visiting plennys replaces home as the
 * current page. Once the chain reaches oobnetEvents, Cancel returns to a home page that now shows
 * tabs.
 */
using Xunit;
using static Xunit.Assert;

public class UI_OobnetHomeTests : CleanLogTest
{
	[Fact]
	public void ShowsLogoLabelsPetitionTab_ButtonsOpenPages()
	{
		var browser = Browser();
		var home = UI_OobnetHome.instance;
		Equal(("ooble.oob", "Ooble", "Affect Petitions"), (UI_OobnetOverlay.instance.addressBar.text, home.oobleLogo[1].text, Str(home.petitionBtn.transform)));
		StartsWith("<color=#43B5FF>O</color>", home.oobleLogo[0].text);
		False(On(home, "tabs"));

		Visit("plennys");
		Same(UI_OobnetPlennys.instance, browser.currentPage);
		Equal("plennys.oob/plennys%20plus", UI_OobnetOverlay.instance.addressBar.text);
		Contains(">2<", UI_OobnetPlennys.instance.questBoardComponent.maxNumberText.text);
		False(IsOpen<UI_OobnetHome>());
		EventChain_Oobnet.SetES(EventChain_Oobnet.EventState.oobnetEvents);
		Press("Cancel");
		Frames(8);
		True(On(UI_OobnetHome.instance, "tabs"));
	}
}
