/*
 * Checks that the watering can takes its sprite, holdable properties, name and capacity from the
 * stored can level, with level 2 reading the library's level-2 entry.
 */
using Xunit;
using static Xunit.Assert;

public class WateringCanItemTests : SceneObjectTest
{
	[Fact]
	public void TheCan_FollowsItsLevel()
	{
		var can = (WateringCanItem)FullItemLibrary.Get().GetItem("WateringCan");
		var up = ItemLibrary.Get().wateringCan_level2;
		InventoryManager.I().wateringCanLevel = 2;
		Same(up.sprite, can.Sprite);
		Same(up.holdableItemProperties, can.Holdable);
		Equal(("Grand Watering Can", "Waters a patch of crops and holds three times as much.", 300), (can.DisplayName(), can.GetDescription(), can.Capacity));
		InventoryManager.I().wateringCanLevel = 1;
		Equal(("Sturdy Watering Can", 200), (can.DisplayName(), can.Capacity));
		// Level 7 matches no upgrade, so the can falls back to its base name, capacity 100 and its
		// own sprite.
		InventoryManager.I().wateringCanLevel = 7;
		Equal(("Watering Can", 100), (can.DisplayName(), can.Capacity));
		Same(can.sprite, can.Sprite);
	}
}
