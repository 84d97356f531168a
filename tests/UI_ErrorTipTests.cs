/*
 * Checks the error tip with Time.timeScale at zero, so the frame waits pass only in real time. A
 * tip opened while an object is selected sits at that object's x with a z of -1200 and stays open
 * past seven frames. A centred vertical tip with a 600-wide container stays open past nineteen
 * frames and is destroyed by twenty-three.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class UI_ErrorTipTests : PocketsAndListsTest
{
	[Fact]
	public void ShowsOnSelectionOrCentred_ClosesInRealTime()
	{
		Time.timeScale = 0f;
		var button = new GameObject("button", typeof(RectTransform));
		button.transform.position = new Vector3(30, 40, 5);
		Get<UI_ErrorTip>();
		EventSystem.current.SetSelectedGameObject(button);
		UI_ErrorTip tip = UI_ErrorTip.instance;
		// wrongItem is passed as its name string, and the tip shows it as "Wrong item!".
		tip.Init(UI_ErrorTip.wrongItem.ToString());
		var box = (RectTransform)tip.textContainer.transform;
		Assert.Equal(("Wrong item!", 30, -1200f, false), (tip.textContainer.text, (int)box.position.x, box.anchoredPosition3D.z, tip.textContainer.vertical));
		Frames(7);
		Assert.False(tip.closing);
		Frames(4);
		tip = Get<UI_ErrorTip>();
		tip.Init_CenterOfScreen("Too many!", true, 2);
		Assert.Equal((true, 600f, Vector2.zero), (tip.textContainer.vertical, tip.textContainer.container.sizeDelta.x, tip.textContainer.container.anchoredPosition));
		Frames(19);
		Assert.False(tip.closing);
		Frames(4);
		Assert.True(tip == null);
	}
}
