/*
 * Gives CustomNavButton a subclass that records its transition state. The test checks that left
 * clicks and submit press the button and right clicks do not. It also checks that the pressed look
 * returns to normal after a few frames while the time scale is 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CustomNavButtonTests : ScenePathTest
{
	class Shown : CustomNavButton
	{
		public string state;
		protected override void DoStateTransition(SelectionState s, bool instant) { state = s.ToString(); }
	}

	[Fact]
	public void LeftClickOrSubmitPresses()
	{
		var b = new GameObject("b").AddComponent<Shown>();
		int pressed = 0;
		b.onClick.AddListener(() => pressed++);
		Click(b);
		Click(b, PointerEventData.InputButton.Right);
		Assert.Equal(1, pressed);
		Time.timeScale = 0f;
		ExecuteEvents.Execute(b.gameObject, null, ExecuteEvents.submitHandler);
		Frames(1, 0.02f);
		Assert.Equal((2, "Pressed"), (pressed, b.state));
		Frames(6, 0.02f);
		Assert.Equal("Normal", b.state);
	}
}
