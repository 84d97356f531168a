/*
 * Checks the look-at circle that marks a point on screen. It follows an anchor transform, uses a
 * screen position when no anchor is set, takes an override colour and size, and is destroyed once
 * closed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_LookAtThisTests : OobletsAndFurnitureTest
{
	[Fact]
	public void Circle_FollowsRecoloursCloses()
	{
		var look = Get<UI_LookAtThis>();
		Frames(10);
		var anchor = (RectTransform)new GameObject("anchor", typeof(RectTransform)).transform;
		anchor.position = new Vector3(3f, 4f, look.circle.position.z);
		look.MatchThis(anchor);
		Frames(1);
		Assert.Equal((3f, 4f, 0f), (look.circle.position.x, look.circle.position.y, look.circle.anchoredPosition3D.z));
		(look.match, Screen.width, Screen.height, look.matchPosition) = (null, 1280, 720, new Vector3(1920f, 1080f));
		Frames(1);
		Vector3 cam = UIManager.I().UICam().transform.position;
		// The expected point is 5 above the UI camera and 5×16/9 ≈ 8.89 to its right.
		Near(new Vector3(cam.x + 5f * 16f / 9f, cam.y + 5f, look.circle.position.z), look.circle.position);
		look.OverrideSizeAndColour(Color.red, 2f);
		Assert.All(look.GetComponentsInChildren<Image>(), i => Assert.Equal(Color.red, i.color));
		Assert.Equal((2f, 0.4f), (look.GetComponentInChildren<SinScaleAnimate>().offset, look.canvasAlpha.alpha));
		UI_LookAtThis.CloseIfOpen();
		Frames(5);
		// Unity's overloaded == makes the destroyed panel compare equal to null.
		Assert.True(look == null);
	}
}
