/*
 * Checks an edible crop's description, price and shrine text after the strings are localized,
 * checks the stack sizes of wild crops, and checks that Sleepy Tea opens an info dialog that OK
 * closes.
 */
using TMPro;
using Xunit;

public class HarvestedItemTests : ScenePathTest
{
	[Fact]
	public void EdibleCrop_Description_Price_ShrineText()
	{
		TextLibrary.LocalizeStrings_Glob();
		var caroot = Item<HarvestedItem>("Caroot");
		Assert.EndsWith("\nContains <color=#27A9CF>15</color> energy. Increases run speed by <color=#27A9CF>2</color>.", caroot.GetDescription());
		// Passing false drops the energy line, and the wild mushroom's description has no line
		// break at all.
		Assert.DoesNotContain("\n", caroot.GetDescription(false) + Item<HarvestedItem>("WildMushroom").GetDescription());
		Assert.Equal((120, 150), (caroot.OobnetPrice(), Item<HarvestedItem>("Sweetiebeetie").OobnetPrice()));
		Assert.Equal(TextLibrary.Get().treabieShrineDesc[2], Item<HarvestedItem>("Sweetiebeetie").TreabieDesc());
	}

	[Fact]
	public void SpecialCrops_WildStacks_SleepyTeaTellsThePlayer()
	{
		Assert.Equal((3, 4, 1), (Item<HarvestedItem>("WildBerries").WildQuantity(), Item<HarvestedItem>("WildMushroom").WildQuantity(), Item<HarvestedItem>("Caroot").WildQuantity()));
		// The dialog appears some frames after Sleepy Tea is consumed, so 40 frames run first.
		Item<HarvestedItem>("SleepyTea").Consumed();
		Frames(40);
		Assert.StartsWith("<color=#FFC02B>Sleepy Tea</color> has made you very sleepy", UI_InfoDialog.instance.scrollingText.GetComponent<TMP_Text>().text);
		Click("UIManager/UI/UI_InfoDialog/panel/box/ok");
		Assert.Null(Opened<UI_InfoDialog>());
	}
}
