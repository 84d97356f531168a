/*
 * Tests how the browser handles Cancel and closing in a given event-chain state. OpenBrowser sets
 * the state before opening and appends each close's bool to closes. One normal close leaves "True"
 * and a forced close leaves "False".
 */
using static Xunit.Assert;

public class UI_OobnetModalTests : CleanLogTest
{
	UI_OobnetModal browser;
	string closes = "";

	void OpenBrowser(EventChain_Oobnet.EventState state)
	{
		EventChain_Oobnet.SetES(state);
		browser = Browser();
		browser.action += normal => closes += normal;
	}

	[Xunit.Fact]
	public void HomeAfterLoading_CancelGoesHome_ThenCloses()
	{
		OpenBrowser(EventChain_Oobnet.EventState.turnOn);
		True(UI_OobnetOverlay.instance.addressBar.text == "ooble.oob" && !UI_OobnetOverlay.instance.loadingScreen.activeSelf);
		browser.OpenWebpage(UILibrary.OobnetWebpage.groceries);
		Frames(8);
		// Cancel on a page other than home goes back home instead of closing.
		Press("Cancel");
		Frames(8);
		True(browser.currentPage == UI_OobnetHome.instance && !IsOpen<UI_OobnetGroceries>());
		// While the current page's canClose is false, Cancel doesn't close the browser.
		browser.currentPage.canClose = false;
		Press("Cancel");
		False(browser.closing);
		browser.currentPage.canClose = true;
		Press("Cancel");
		True(browser.closing && UI_OobnetHome.instance.closing && closes == "True");
		Frames(3);
		False(IsOpen<UI_OobnetOverlay>());
	}

	[Xunit.Fact]
	public void FirstSight_ExitRefused_UntilForced()
	{
		OpenBrowser(EventChain_Oobnet.EventState.seeOobnetFirstTime);
		// On the first sighting Cancel is refused until the petition is read; ForceCloseOobnet
		// closes anyway.
		Press("Cancel");
		Equal("Check out the petition before exiting!", Error());
		browser.ForceCloseOobnet();
		True(browser.closing && UI_OobnetHome.instance.closing && closes == "False");
	}
}
