using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class HoldButtonTests : G0Test
{
	readonly List<string> said = new List<string>();
	GameObject held;

	HoldButton Button()
	{
		InputController.I();
		(held, _) = (new GameObject("held"), new GameObject("es", typeof(EventSystem)));
		var b = new GameObject("hold").AddComponent<HoldButton>();
		(b.requiredHoldTime, b.fractionTimeUntilFill, b.filledImage) = (1f, 0.5f, Add<SlicedFilledImage>(b, "fill"));
		// As its inspector wires it: the hold acts only on persistent listeners.
		typeof(UnityEngine.Events.UnityEventBase).GetMethod("AddPersistentListener", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
			.Invoke(b.onHeldClick, new object[] { held, "SetActive", false });
		b.onClick.AddListener(() => said.Add("click"));
		b.onButtonPressed.AddListener(() => said.Add("down"));
		b.onButtonReleased.AddListener(() => said.Add("up"));
		return b;
	}

	[Fact]
	public void HoldFiresOnce_TapClicks()
	{
		var (b, pad) = (Button(), Rewired.ReInput.players.GetPlayer(0));
		b.Select();
		Time.timeScale = 0f;
		pad.SetButton("Select", true);
		Frames(7);
		Assert.Equal((0.4f, true), (Mathf.Round(b.filledImage.fillAmount * 1000) / 1000, held.activeSelf));
		Frames(5);
		Assert.Equal((0f, false), (b.filledImage.fillAmount, held.activeSelf));
		foreach (bool down in new[] { false, true, false })
		{
			pad.SetButton("Select", down);
			Frames(1);
		}
		Assert.Equal(new[] { "down", "up", "down", "click", "up" }, said);
		held.SetActive(true);
		var press = new PointerEventData(EventSystem.current);
		ExecuteEvents.Execute(b.gameObject, press, ExecuteEvents.pointerDownHandler);
		Frames(12);
		ExecuteEvents.Execute(b.gameObject, press, ExecuteEvents.pointerUpHandler);
		Click(b);
		Click(b);
		Assert.Equal((false, "click", 8), (held.activeSelf, said[7], said.Count));
	}
}
