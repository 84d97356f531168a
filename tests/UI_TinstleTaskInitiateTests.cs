/*
 * Checks the task start prompt. Init aims the camera at the task's indicator and enters cutscene,
 * while Init_NoCam leaves the state alone. Yes starts the task and returns to normal with the
 * default camera. A locked task shows its requirement, refuses Yes, and runs only the cancel
 * action on Cancel.
 */
using TownProjects;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_TinstleTaskInitiateTests : SceneObjectTest
{
	/// <summary>
	/// Counters bumped by the prompt's action and cancel handlers.
	/// </summary>
	int started, cancelled;

	UI_TinstleTaskInitiate Prompt()
	{
		// A CameraLerp is created in the scene before each prompt opens.
		new GameObject("camera").AddComponent<CameraLerp>();
		return Open<UI_TinstleTaskInitiate>();
	}

	[Fact]
	public void Init_ShowsTheTaskWithTheCamera()
	{
		var indicator = new GameObject("indicator").AddComponent<TownProjectIndicator>();
		indicator.tag = TownProjectTag.scanner;
		var prompt = Prompt();
		prompt.Init(TownProjectTag.scanner, null);
		var cam = CameraLerp.instance;
		Same(indicator.transform, cam.cameraTarget);
		// Joined as text so the orientation offset, the camera height and the prompt's own height
		// compare in one string.
		Equal("45,11,8", $"{cam.cameraSetting.orientationOffsetFromTarget},{cam.cameraSetting.height},{prompt.camSetting.height}");
		Equal(GameManager.GameState.cutscene, GameManager.I().currentState);
		Equal("Build a scanner", prompt.tpheader.text);
	}

	[Fact]
	public void Yes_StartsTheTaskOnClosing()
	{
		var player = new GameObject("player").AddComponent<Player>();
		var prompt = Prompt();
		// Added before Init, yet started ends at 1 rather than 11, so only handlers added after
		// Init run.
		prompt.action += () => started += 10;
		prompt.Init(TownProjectTag.houseFixUp0, player.transform);
		prompt.action += () => started++;
		prompt.cancelAction += () => cancelled++;
		Tap(prompt, "buttons/yes");
		True(prompt.closing && started == 1 && cancelled == 0 && GameManager.I().InNormalState());
		Equal("Default", CameraLerp.instance.cameraSetting.name);
	}

	[Fact]
	public void ALockedTask_CannotStart()
	{
		var prompt = Prompt();
		// Dialogue state set before Init_NoCam and still in place after Cancel.
		GameManager.I().TransitionState(GameManager.GameState.dialogue);
		prompt.Init_NoCam(TownProjectTag.scanner);
		prompt.action += () => started++;
		prompt.cancelAction += () => cancelled++;
		StartsWith("Requires player level 2", prompt.requirementContianer.text);
		Tap(prompt, "buttons/yes");
		Equal("You can't do this task yet!", Error());
		False(prompt.closing);
		Press("Cancel");
		True(prompt.closing && started == 0 && cancelled == 1);
		Equal(GameManager.GameState.dialogue, GameManager.I().currentState);
	}
}
