/*
 * In the repaired player house, pressing Percision opens the placement mode panel, and Cancel
 * after two frames closes it.
 */
using Xunit;

public class UI_FurniturePlacementModeTests : PocketsAndListsTest
{
	[Fact]
	public void DecoratingShowsIt_EndingClosesIt()
	{
		Playing();
		(Game.currentScene, WorldItemManager.I().playerHouse.repaired) = (SceneTag.playerHouse, true);
		Press("Percision");
		Assert.True(Opened<UI_FurniturePlacementMode>());
		Frames(2);
		Press("Cancel");
		Assert.False(Opened<UI_FurniturePlacementMode>());
	}
}
