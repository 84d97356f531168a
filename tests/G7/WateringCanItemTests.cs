using Xunit;
using static Xunit.Assert;

public class WateringCanItemTests : G7Legacy
{
	static WateringCanItem Can(string name)
	{
		var can = Item<WateringCanItem>(name);
		can.description = name + " waters";
		can.holdableItemProperties = new HoldableItemProperties();
		can.tags = new[] { ItemTag.wateringCan };
		return can;
	}

	[Fact]
	public void TheCan_FollowsItsLevel()
	{
		var up = ItemLibrary.Get().wateringCan_level2 = Can("can2");
		ItemLibrary.Get().wateringCan_level1 = Can("can1");
		var can = Can("can");
		InventoryManager.I().wateringCanLevel = 2;
		Same(up.sprite, can.Sprite);
		Same(up.holdableItemProperties, can.Holdable);
		Equal("can2|can2 waters|300", can.DisplayName() + "|" + can.GetDescription() + "|" + can.Capacity);
		InventoryManager.I().wateringCanLevel = 1;
		can.tags = null;
		Same(can.sprite, can.Sprite);
		Equal("can1|200", can.DisplayName() + "|" + can.Capacity);
		InventoryManager.I().wateringCanLevel = 7;
		Equal("can|100", can.DisplayName() + "|" + can.Capacity);
	}
}
