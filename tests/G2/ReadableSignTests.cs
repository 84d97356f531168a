using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class ReadableSignTests : G2OldTest
{
	[Fact]
	public void Btn0ShowsTheText_PlayerHiddenTillClosed()
	{
		var body = Kid<MeshRenderer>(player.transform, "body");
		var sign = Build<ReadableSign>(s => s.textToRead = "Welcome!");
		sign.cameraHook = sign.transform;
		Use(sign, 0);
		Equal("Welcome!", InfoShown());
		False(body.enabled);
		Equal(GameManager.GameState.dialogue, State());
		Same(sign.transform, CamOn());
		UI_InfoDialog.instance.End();
		True(body.enabled);
		Equal(GameManager.GameState.normal, State());
	}
}
