/*
 * Boots the game, agrees to the EULA, opens the welcome news from the carousel and checks its
 * text, then checks that Cancel closes it back to the news panel.
 */
using Xunit;

public class UI_DevNewsTests : GameTest
{
	[Fact]
	public void TheCentreItemOpensItsNews_CancelClosesIt()
	{
		Boot();
		Click("UIManager/UI/UI_Eula/agree");
		Click("UIManager/UI/UI_DevNews/carousel/welcome");
		var news = Opened<UI_NewDevNews_NewsItem>();
		Assert.Equal("Welcome to the town! Plant, dance and make friends.", news.holder.GetComponentInChildren<TMPro.TMP_Text>().text);
		Press("Cancel");
		Frames(10);
		Assert.True(news == null && Opened<UI_DevNews>());
	}
}
