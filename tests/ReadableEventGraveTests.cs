/*
 * Reads a Halloween grave with button 0 and checks the text, the dialogue state, the camera and
 * the event state, then that OK gives the camera back to the player and returns to normal.
 */
using UnityEngine;
using Xunit;
using static EventChain_HalloweenEvent.EventState;
using static Xunit.Assert;

public class ReadableEventGraveTests : SpawnedPlayerTest
{
	[Fact]
	public void Btn0ShowsTheText_AdvancesHalloween()
	{
		// The event chains must be created before EventChain_HalloweenEvent.instance can be set.
		GameManager.I().CreateEventChains();
		EventChain_HalloweenEvent.instance.SetES(readingGrave);
		var grave = new GameObject("grave").AddComponent<ReadableEventGrave>();
		grave.cameraHook = grave.transform;
		grave.textToRead = "Here lies Bob";
		Use(grave, 0);
		Equal("Here lies Bob", InfoShown());
		Equal(GameManager.GameState.dialogue, State());
		Same(grave.transform, CamOn());
		// Reading moves the chain from readingGrave to isActive.
		Equal(isActive, EventChain_HalloweenEvent.instance.GetES());
		Click("UIManager/UI/UI_InfoDialog/panel/box/ok");
		Same(player.transform, CamOn());
		Equal(GameManager.GameState.normal, State());
	}
}
