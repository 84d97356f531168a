using UnityEngine;
using Xunit;

public class StayOnScreenElementTests : G3Test
{
	[Fact]
	public void KeepsTheBoxOnScreen_AndAutoUpdates()
	{
		StayOnScreenElement Element(bool auto)
		{
			var holder = new GameObject("tip", typeof(Canvas), typeof(UnityEngine.UI.CanvasScaler));
			holder.SetActive(false);
			var e = holder.AddComponent<StayOnScreenElement>();
			e.moveableRectTr = e.sizeRectTr = C<RectTransform>("box", holder.transform);
			(e.moveableRectTr.sizeDelta, e.moveableRectTr.position) = (new Vector2(200, 100), new Vector3(5000, 5000, 0));
			(e.padding, e.offset, e.autoUpdate) = (new Vector2(10, 10), new Vector2(0, 20), auto);
			holder.SetActive(true);
			return e;
		}
		StayOnScreenElement still = Element(false), auto = Element(true);
		Frames(2);
		Near(new Vector3(1810, 1020, 0), auto.moveableRectTr.position, 0.05f);
		Near(new Vector3(5000, 5000, 0), still.moveableRectTr.position);
		still.UpdatePositionUICam(UIManager.I().UICam().ScreenToWorldPoint(new Vector3(400, 300, 5)));
		Near(new Vector3(400, 320, 0), still.moveableRectTr.position, 0.05f);
	}
}
