using TownProjects;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_TinstleTaskInitiateTests : G7Legacy
{
	int started;

	UI_TinstleTaskInitiate Prompt(int level = 0)
	{
		Task(TownProjectTag.scanner, TownProjectStatus.available, level).description = "scan it";
		var view = Prompts();
		view.camSetting = New<CameraSetting>();
		view.camOffsets = new float[] { 0, 0, 45 };
		view.camOffsets2 = new float[] { 0, 0, 3 };
		data.cameraLibrary.defaultSetting = New<CameraSetting>("default");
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
		Equal("45,13,10", $"{cam.cameraSetting.orientationOffsetFromTarget},{cam.cameraSetting.height},{prompt.camSetting.height}");
		Equal(GameManager.GameState.cutscene, GameManager.I().currentState);
		Equal("do scanner|scan it", prompt.tpheader.text + "|" + prompt.toDoContainer.text);
	}

	[Fact]
	public void Yes_StartsTheTaskOnClosing()
	{
		var player = new GameObject("player").AddComponent<Player>();
		var prompt = Prompt();
		prompt.action += () => started += 10;
		prompt.Init(TownProjectTag.scanner, player.transform);
		prompt.action += () => started++;
		prompt.Yes();
		True(prompt.closing && started == 1 && GameManager.I().InNormalState());
		Equal("default", CameraLerp.instance.cameraSetting.name);
	}

	[Fact]
	public void ALockedTask_CannotStart()
	{
		ErrorTips();
		var prompt = Prompt(4);
		GameManager.I().TransitionState(GameManager.GameState.dialogue);
		prompt.Init_NoCam(TownProjectTag.scanner);
		prompt.action += () => started++;
		Equal("Requires player level 4", prompt.requirementContianer.text);
		prompt.Yes();
		Equal("You can't do this task yet!", Tip);
		False(prompt.closing);
		Press("Cancel");
		True(prompt.closing && started == 0);
		Equal(GameManager.GameState.dialogue, GameManager.I().currentState);
	}
}
