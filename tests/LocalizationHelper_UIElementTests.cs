/*
 * Opens the pause menu with localisation off and then on, and checks that its button labels are
 * translated as the panel opens. Calling Go on the panel's helper again leaves a label that is
 * already translated unchanged. Label reads the text under a button's label child.
 */
using TMPro;
using Xunit;

public class LocalizationHelper_UIElementTests : WorldAndArcadeTest
{
	static string Label(string button) => UI_PauseMenu.instance.transform.Find(button + "/label").GetComponent<TMP_Text>().text;

	[Fact]
	public void APanelsLabels_AreTranslatedAsItOpens_OnlyWhileLocalisationIsOn()
	{
		World();
		Press("Pause");
		Assert.Equal(("Resume", "Settings"), (Label("resume"), Label("settings")));
		Press("Pause");
		Frames(10);
		LocalizedLibrary.runtimeTurnedOnLoc = true;
		Press("Pause");
		Assert.Equal(("Weiter", "Einstellungen"), (Label("resume"), Label("settings")));
		var helper = UI_PauseMenu.instance.GetComponentInChildren<LocalizationHelper_UIElement>();
		helper.Go();
		Assert.Equal("Weiter", Label("resume"));
	}
}
