using UnityEngine;
using Xunit;
using static EventChain_HalloweenEvent.EventState;
using static Xunit.Assert;

public class ReadableEventGraveTests : G2OldTest
{
	[Fact]
	public void Btn0ShowsTheText_AdvancesHalloween()
	{
		GameManager.I().CreateEventChains();
		EventChain_HalloweenEvent.instance.SetES(readingGrave);
		var grave = new GameObject("grave").AddComponent<ReadableEventGrave>();
		grave.cameraHook = grave.transform;
		grave.textToRead = "Here lies Bob";
		Use(grave, 0);
		Equal("Here lies Bob", InfoShown());
		Equal(GameManager.GameState.dialogue, State());
		Same(grave.transform, CamOn());
		Equal(isActive, EventChain_HalloweenEvent.instance.GetES());
		UI_InfoDialog.instance.End();
		Same(player.transform, CamOn());
		Equal(GameManager.GameState.normal, State());
	}
}
