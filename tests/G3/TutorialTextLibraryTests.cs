using Xunit;

public class TutorialTextLibraryTests : G3Test
{
	[Fact]
	public void End_ClosesTheHintOnce()
	{
		View<UI_TutorializedText>(v => v.text = Text("text", v.transform));
		TutorialTextLibrary tutorials = TutorialTextLibrary.Get();
		tutorials.farmMode = new TutorialTextObject { text = new TextObject("t/farm", "Press F to farm") };
		tutorials.farmMode.ShowIfNotShowing();
		UI_TutorializedText box = UI_TutorializedText.instance;
		Assert.Equal("Press F to farm", box.text.text);

		tutorials.End();
		Assert.True(box.closing);
		Assert.Null(TutorialTextLibrary.current);
	}
}
