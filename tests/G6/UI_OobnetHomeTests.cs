using Xunit;
using static Xunit.Assert;

public class UI_OobnetHomeTests : G6Test
{
	[Fact]
	public void ShowsLogoLabelsPetitionTab_ButtonsOpenPages()
	{
		BrowserViews();
		Open<UI_OobnetModal>().Init();
		Frames(6);
		var home = UI_OobnetHome.instance;
		Equal(("ooble.oob", "Ooble", "Affect Petitions"), (home.address, home.oobleLogo[1].text, Str(home.petitionBtn.transform)));
		StartsWith("<color=#43B5FF>O</color>", home.oobleLogo[0].text);
		False(On(home, "tabs"));
		EventChain_Oobnet.SetES(EventChain_Oobnet.EventState.oobnetEvents);
		home.HomeInit();
		True(On(home, "tabs"));

		home.ClickedGroceries();
		Frames(6);
		Same(UI_OobnetGroceries.instance, UI_OobnetModal.instance.currentPage);
		False(IsOpen<UI_OobnetHome>());
	}
}
