/*
 * Opens the item describer for held berries and checks the header, the held count and the visible
 * background. After the target moves, its line follows; describing null hides the background; and
 * two close calls in a row leave it destroyed a frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using F = UI_FloatingItemDescriber;

public class UI_FloatingItemDescriberTests : PocketsAndListsTest
{
	[Fact]
	public void DescribesItem_FollowsItsControl_UntilClosed()
	{
		var berries = Item("WildBerries");
		Give(berries, 4);
		var target = new GameObject("button", typeof(RectTransform)).transform;
		F f = Get<F>().Position(target).Mode_Inventory().DescribeThis(berries);
		Image back = f.describer.transform.parent.GetComponent<Image>();
		Assert.Equal(("Wild Berries", "You have: 4", true), (f.describer.header.text, f.describer.detail.text, back.enabled));
		Frames(3);
		target.position = new Vector3(100, 50, 0);
		Frames(1);
		Near(target.position, f.line.position);
		f.DescribeThis(null);
		Assert.False(back.enabled);
		F.CloseIfInstanced();
		// The repeated call closes an instance that is already closing.
		F.CloseIfInstanced();
		Frames(1);
		Assert.True(f == null);
	}
}
