/*
 * Sets up a walking home buddy with its own ooblet stats and opens the dialog for it, which zooms
 * the camera onto the buddy in cutscene state with the player hidden. Joining makes the buddy a
 * following ooblet with a FollowBaby component and restores the camera, state and player.
 * JoinEntourage refuses when the farm is full or when eight ooblets already follow, and Cancel
 * restores the same view.
 */
using UnityEngine;
using Xunit;
using S = GameManager.GameState;

public class UI_HomebuddyDialogTests : PocketsAndListsTest
{
	readonly CameraLerp cam;
	readonly HomeBuddy bee;
	readonly UI_HomebuddyDialog dialog;

	public UI_HomebuddyDialogTests()
	{
		Playing();
		cam = CameraLerp.instance;
		cam.ChangeTarget(PlayerPlaced().transform);
		bee = new GameObject("bee", typeof(OobletController)).AddComponent<HomeBuddy>();
		// The stats point back at the buddy's own object.
		bee.OC().stats = new OobletStats { oobletInWorld = bee.gameObject };
		bee.state = HomeBuddy.oobstate.walking;
		dialog = Get<UI_HomebuddyDialog>();
		dialog.Init(bee);
		Frames(3);
	}

	[Fact]
	public void Yes_MakesTheVisitorAFollower()
	{
		Assert.Equal((bee.transform, "cutsceneZommedInCam3", S.cutscene, false), (cam.cameraTarget, cam.cameraSetting.name, Game.currentState, PlayerShown));
		OobletStats s = bee.Stats();
		Click("UIManager/UI/UI_HomebuddyDialog/box/join");
		Assert.Equal((s, OobletStats.Status.following, true), (OobletManager.I().playerOoblets[0].stats, s.status, (bool)bee.GetComponent<FollowBaby>()));
		Assert.Equal((Player.instance.transform, "Default", S.normal, true, true), (cam.cameraTarget, cam.cameraSetting.name, Game.currentState, PlayerShown, dialog == null || dialog.closing));
	}

	[Fact]
	public void FullFarmOrEntourage_Refuses_CancelLetsGo()
	{
		var farm = OobletManager.I();
		// A farm limit of 0 makes any join fail with the farm-room tip.
		farm.maxPlayerOoblets = 0;
		Assert.False(UI_HomebuddyDialog.JoinEntourage(new OobletStats()));
		Assert.Contains("room on your farm", TipText());
		farm.maxPlayerOoblets = 30;
		// Eight followers under a limit of 30 make the join fail with the other tip instead.
		for (int i = 0; i < 8; i++) farm.playerOoblets.Add(new PlayerOoblet { stats = new OobletStats { status = OobletStats.Status.following } });
		Assert.False(UI_HomebuddyDialog.JoinEntourage(farm.playerOoblets[0].stats));
		Assert.Contains("more than", TipText());
		Press("Cancel");
		Assert.Equal((Player.instance.transform, S.normal, true, true), (cam.cameraTarget, Game.currentState, dialog.closing, PlayerShown));
	}
}
