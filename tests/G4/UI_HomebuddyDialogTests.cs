using UnityEngine;
using Xunit;
using S = GameManager.GameState;

public class UI_HomebuddyDialogTests : G4Test
{
	readonly CameraLerp cam;
	readonly CameraSetting closeUp, wide;
	readonly HomeBuddy bee;
	readonly UI_HomebuddyDialog dialog;

	public UI_HomebuddyDialogTests()
	{
		Libraries();
		Lib<OobletLibrary>().speciesData = new[] { New<OobletSpeciesData>() };
		Lib<CameraLibrary>().settings = new[] { closeUp = New<CameraSetting>() };
		closeUp.name = "cutsceneZommedInCam3";
		cam = new GameObject("cam").AddComponent<CameraLerp>();
		cam.cameraSetting = wide = New<CameraSetting>();
		cam.cameraTarget = NewPlayer().transform;
		bee = new GameObject("bee", typeof(OobletController)).AddComponent<HomeBuddy>();
		bee.OC().stats = new OobletStats { oobletInWorld = bee.gameObject };
		bee.state = HomeBuddy.oobstate.walking;
		dialog = Open<UI_HomebuddyDialog>(p => p.text = new TMPro.TMP_Text[] { Add<TMPro.TextMeshProUGUI>(p, "a"), Add<TMPro.TextMeshProUGUI>(p, "b") });
		dialog.Init(bee);
	}

	[Fact]
	public void Yes_MakesTheVisitorAFollower()
	{
		Assert.Equal((bee.transform, closeUp, S.cutscene, false), (cam.cameraTarget, cam.cameraSetting, Game.currentState, PlayerShown));
		OobletStats s = bee.Stats();
		dialog.Yes();
		Assert.Equal((s, OobletStats.Status.following, true), (OobletManager.I().playerOoblets[0].stats, s.status, (bool)bee.GetComponent<FollowBaby>()));
		Assert.Equal((Player.instance.transform, wide, S.normal, true, true), (cam.cameraTarget, cam.cameraSetting, Game.currentState, PlayerShown, dialog.closing));
	}

	[Fact]
	public void FullFarmOrEntourage_Refuses_CancelSendsBack()
	{
		var farm = OobletManager.I();
		farm.maxPlayerOoblets = 0;
		Assert.False(UI_HomebuddyDialog.JoinEntourage(new OobletStats()));
		Assert.Contains("room on your farm", TipText());
		farm.maxPlayerOoblets = 30;
		for (int i = 0; i < 8; i++) farm.playerOoblets.Add(new PlayerOoblet { stats = new OobletStats { status = OobletStats.Status.following } });
		Assert.False(UI_HomebuddyDialog.JoinEntourage(farm.playerOoblets[0].stats));
		Assert.Contains("more than", TipText());
		Frames(3);
		Press("Cancel");
		Assert.Equal((HomeBuddy.oobstate.needTarget, true, true), (bee.state, dialog.closing, PlayerShown));
	}
}
