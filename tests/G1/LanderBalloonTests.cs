using SoldeNix;
using SoldeNix.PlatformServices;
using TownProjects;
using UnityEngine;
using Xunit;

public class LanderBalloonTests : G1Test
{
	static HotAirBalloonCaller caller;

	static LanderBalloon Balloon()
	{
		World();
		ServiceLocator.RegisterService(new SceneService());
		View<UI_WorldMap>();
		caller = new GameObject("balloon", typeof(Interactable)).AddComponent<HotAirBalloonCaller>();
		Fill(caller);
		return caller.gameObject.AddComponent<LanderBalloon>();
	}

	static bool MapOpen => Open<UI_WorldMap>() != null;

	[Fact]
	public void Using_BoardsTheBalloon_ThenOpensTheWorldMap()
	{
		var target = Balloon().GetComponent<Interactable>();
		Frames(1);
		Player.instance.SetInteractionTarget(target, null, 0);
		Frames(5);
		Assert.False(MapOpen);
		Frames(8);
		Assert.True(MapOpen && Player.instance.transform.parent == caller.playerSpot);
	}

	[Fact]
	public void WithTheTowerAcquired_ACutscenePlaysFirst_TheTowerSeen()
	{
		LanderBalloon balloon = Balloon();
		var cutscene = ScriptableObject.CreateInstance<CutsceneTemplate>();
		UnlockLibrary.Get().tp_gettingOnBalloon_mamoonia = cutscene;
		TownProjectState tower = TownProjectState.Get(TownProjectTag.mamooniaTower);
		tower.Status = TownProjectStatus.acquired;
		balloon.UseBalloon(null);
		Assert.True(NewCutsceneSystem.I().current == cutscene && tower.Status == TownProjectStatus.constructionStarted);
		Frames(20);
		Assert.False(MapOpen);
		Frames(25);
		Assert.True(MapOpen);
	}

	[Fact]
	public void Departing_FliesToThePlacePicked()
	{
		LanderBalloon balloon = Balloon();
		balloon.OpenUI();
		Frames(13);
		balloon.DepartViaBalloon(SceneTag.playerFarm);
		Frames(35);
		Assert.Equal(SceneTag.playerFarm, GM.sceneTransition.scene);
	}
}
