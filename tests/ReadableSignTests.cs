/*
 * Reads a sign with button 0 and checks that its text shows, the player's mesh is hidden and the
 * camera is on the sign until OK is clicked.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class ReadableSignTests : SpawnedPlayerTest
{
	[Fact]
	public void Btn0ShowsTheText_PlayerHiddenTillClosed()
	{
		var body = player.GetComponentInChildren<MeshRenderer>();
		var sign = Build<ReadableSign>(s => s.textToRead = "Welcome!");
		sign.cameraHook = sign.transform;
		Use(sign, 0);
		Equal("Welcome!", InfoShown());
		False(body.enabled);
		Equal(GameManager.GameState.dialogue, State());
		Same(sign.transform, CamOn());
		Click("UIManager/UI/UI_InfoDialog/panel/box/ok");
		True(body.enabled);
		Equal(GameManager.GameState.normal, State());
	}
}
