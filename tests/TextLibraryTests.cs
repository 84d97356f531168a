/*
 * Checks that two calls to TextLibrary.Get give the same inventoryFull object, and that the static
 * labels on TextLibrary and TileData already hold their text.
 */
using Xunit;

public class TextLibraryTests : UIReadyTest
{
	[Fact]
	public void Get_BuildsOnce_StartUpBuildsTheStatics()
	{
		TextObject full = TextLibrary.Get().inventoryFull;
		Assert.Same(full, TextLibrary.Get().inventoryFull);
		Assert.Equal("My pockets are already filled to the tippiest of tops!", full.ToString());
		Assert.Equal("You can't do that right now! DRY", TextLibrary.youCantDoThatRightNow + " " + TileStuff.TileData.dryLabel);
	}
}
