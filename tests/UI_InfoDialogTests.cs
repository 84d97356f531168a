/*
 * Shows an info dialog at width 500 during a cutscene; the text starts empty in a 400-wide field
 * and is typed out within three frames. With an information text opened on top, Cancel reaches the
 * dialog only after that text closes. The dialog then closes, runs its action, and returns normal
 * state and the camera to the player.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class UI_InfoDialogTests : PocketsAndListsTest
{
	[Fact]
	public void TypesInFittedBox_CancelOnTopEnds()
	{
		Playing();
		var cam = CameraLerp.instance;
		PlayerPlaced();
		Game.currentState = GameManager.GameState.cutscene;
		var d = Get<UI_InfoDialog>().ShowText("Hello there", true, 500);
		var text = d.scrollingText.GetComponent<TMP_Text>();
		Vector2 box = ((RectTransform)d.wd.transform).sizeDelta;
		Assert.Equal(("", 400f, 500f, 143), (text.text, text.rectTransform.sizeDelta.x, box.x, (int)box.y));
		Frames(3);
		Assert.Equal("Hello there", text.text);
		bool ran = false;
		d.action += () => ran = true;
		d.onClose_normalGameMode = d.onClose_defaultCameraState = true;
		var over = Get<UI_InformationText>();
		Press("Cancel");
		over.BeginInstantClose();
		Assert.False(UI_InfoDialog.ClosingOrClosed());
		Frames(1);
		Press("Cancel");
		Assert.Equal((true, true, GameManager.GameState.normal, Player.instance.transform), (d.closing, ran, Game.currentState, cam.cameraTarget));
	}
}
