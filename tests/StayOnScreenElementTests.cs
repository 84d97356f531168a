/*
 * Checks that the floating item describer, pointed at a slot, settles just above it, and stays on
 * screen when the slot moves far past the corner.
 */
using UnityEngine;
using Xunit;

public class StayOnScreenElementTests : UIReadyTest
{
	[Fact]
	public void TheDescriptionBox_FollowsItsSlot_OnScreen()
	{
		// A slot of a list, as the inventory points the describer at it.
		var slot = new GameObject("slot").transform;
		slot.position = UIManager.I().UICam().ScreenToWorldPoint(new Vector3(400, 300, 5));
		UI_FloatingItemDescriber d = UIManager.I().GetPanel<UI_FloatingItemDescriber>().Position(slot).Mode_Inventory().DescribeThis(Item("berry"));
		Frames(10);
		Near(new Vector3(400, 320, 0), d.root.position, 0.05f);

		// The box stops at (1810, 1020) here instead of following the slot.
		slot.position = UIManager.I().UICam().ScreenToWorldPoint(new Vector3(5000, 5000, 5));
		Frames(10);
		Near(new Vector3(1810, 1020, 0), d.root.position, 0.05f);
	}
}
