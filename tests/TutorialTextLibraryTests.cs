/*
 * Shows the farming hint, then checks End closes its box and clears the current tutorial; a second
 * End with none current must not throw.
 */
using Xunit;

public class TutorialTextLibraryTests : UIReadyTest
{
	[Fact]
	public void End_ClosesTheHintOnce()
	{
		TutorialTextLibrary tutorials = TutorialTextLibrary.Get();
		tutorials.farmMode.ShowIfNotShowing();
		UI_TutorializedText box = UI_TutorializedText.instance;
		Assert.Equal("Press F to farm", box.text.text);

		tutorials.End();
		Assert.True(box.closing);
		Assert.Null(TutorialTextLibrary.current);
		tutorials.End();
	}
}
