/*
 * Checks the petition page in a browser opened with Init(true). Its button stays non-interactable
 * until selected and 60 frames pass. Three taps then sign and move the chain to sawOobnet, show
 * the secret message, and close both page and browser.
 */
using UnityEngine.EventSystems;
using Xunit;
using static Xunit.Assert;

public class UI_OobnetMessageTests : CleanLogTest
{
	[Fact]
	public void ThePetitionsButton_WorksOnlyInView_SignReadLogOff()
	{
		var browser = Open<UI_OobnetModal>();
		browser.Init(true);
		Frames(8);
		var page = UI_OobnetPetition.instance;
		var button = page.interactableButton;
		Equal("Sign the petition", Str(button));
		False(button.interactable);
		EventSystem.current.SetSelectedGameObject(button.gameObject);
		Frames(60);
		True(button.interactable);
		Tap(button.gameObject);
		True(EventChain_Oobnet.GetES() == EventChain_Oobnet.EventState.sawOobnet && page.ohcReplyView.activeSelf && !page.campaignView.activeSelf);
		Tap(button.gameObject);
		True(page.secretMessageView.activeSelf);
		Tap(button.gameObject);
		True(browser.closing && page.closing);
	}
}
