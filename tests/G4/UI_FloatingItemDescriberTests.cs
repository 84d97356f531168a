using UnityEngine;
using UnityEngine.UI;
using Xunit;
using F = UI_FloatingItemDescriber;

public class UI_FloatingItemDescriberTests : G4Test
{
	[Fact]
	public void DescribesItem_FollowsItsControl_UntilClosed()
	{
		Libraries();
		UI_SimpleItemDescriber.LocalizeStrings();
		var pear = Thing("pear");
		Give(pear, 4);
		View<F>(p =>
		{
			Wire(p.describer = Add<UI_SimpleItemDescriber>(p, "box/describer"));
			var s = p.gameObject.AddComponent<StayOnScreenElement>();
			s.moveableRectTr = s.sizeRectTr = Add<Image>(p, "box").rectTransform;
			Add<Image>(p, "box/bg");
			Obj(p, "line/bar");
		});
		var target = new GameObject("button", typeof(RectTransform)).transform;
		F f = Get<F>().Position(target).Mode_Inventory().DescribeThis(pear);
		Image back = f.describer.transform.parent.GetComponent<Image>();
		Assert.Equal(("pear", "You have: 4", true), (f.describer.header.text, f.describer.detail.text, back.enabled));
		Frames(3);
		target.position = new Vector3(100, 50, 0);
		Frames(1);
		Near(target.position, f.line.position);
		f.DescribeThis(null);
		Assert.False(back.enabled);
		F.CloseIfInstanced();
		F.CloseIfInstanced();
		Frames(1);
		Assert.True(f == null);
	}
}
