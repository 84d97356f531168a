/*
 * Builds a hot-air balloon the way its scene lays it out, then checks boarding, the destination
 * map, a first-use cutscene and travel. Balloon keeps the caller in a static field so tests can
 * compare the player's parent with its playerSpot. Destination finds a map row by its label text
 * and returns its button, or null when no row matches.
 */
using SoldeNix;
using TownProjects;
using UnityEngine;
using Xunit;

public class LanderBalloonTests : WorldAndArcadeTest
{
	static HotAirBalloonCaller caller;

	// The balloon as its scene holds it: the caller with its basket and spots, the lander on the same object.
	static LanderBalloon Balloon()
	{
		World();
		caller = new GameObject("balloon", typeof(Interactable)).AddComponent<HotAirBalloonCaller>();
		caller.basket = new GameObject("basket").transform;
		caller.basket.SetParent(caller.transform, false);
		caller.playerSpot = new GameObject("playerSpot").transform;
		caller.playerSpot.SetParent(caller.basket, false);
		caller.balloonCamera = CameraLibrary.Get().GetSetting("Balloon");
		return caller.gameObject.AddComponent<LanderBalloon>();
	}

	static bool MapOpen => Opened<UI_WorldMap>() != null;

	static GameObject Destination(string name)
	{
		foreach (GameObject row in UI_WorldMap.instance.destinationsList.uiList.items)
			if (row.transform.Find("btn/text").GetComponent<TMPro.TMP_Text>().text == name) return row.transform.Find("btn").gameObject;
		return null;
	}

	[Fact]
	public void Using_BoardsTheBalloon_ThenOpensTheWorldMap()
	{
		var target = Balloon().GetComponent<Interactable>();
		Frames(1);
		Player.instance.SetInteractionTarget(target, null, 0);
		Frames(5);
		// Five frames after the interaction the map is still closed. By frame thirteen it is open
		// and the player is parented to the playerSpot inside the basket.
		Assert.False(MapOpen);
		Frames(8);
		Assert.True(MapOpen && Player.instance.transform.parent == caller.playerSpot);
		Assert.Equal(7, UI_WorldMap.instance.destinationsList.uiList.items.Length);
	}

	[Fact]
	public void WithTheTowerAcquired_ACutscenePlaysFirst_TheTowerSeen()
	{
		LanderBalloon balloon = Balloon();
		TownProjectState tower = TownProjectState.Get(TownProjectTag.mamooniaTower);
		tower.Status = TownProjectStatus.acquired;
		balloon.UseBalloon(null);
		// With the tower acquired, one UseBalloon call both starts the mamoonia cutscene and moves
		// the tower to constructionStarted. The map opens only between frames 20 and 45.
		Assert.True(NewCutsceneSystem.I().current == UnlockLibrary.Get().tp_gettingOnBalloon_mamoonia && tower.Status == TownProjectStatus.constructionStarted);
		Frames(20);
		Assert.False(MapOpen);
		Frames(25);
		Assert.True(MapOpen);
	}

	[Fact]
	public void PickingAPlace_FliesThere_OnlyWhereTheBalloonCanGo()
	{
		Balloon().OpenUI();
		Frames(13);
		GM.currentScene = SceneTag.mamoonia;
		Tap(Destination("Nullwhere Trail"));
		// From mamoonia a locked destination shows cantGoYet and leaves the map open, and the
		// current place shows youAreHere. Clicking Badgetown closes the map and starts a scene
		// transition.
		Assert.True(MapOpen && UI_ErrorTip.instance.textContainer.text == UI_WorldMap.cantGoYet.ToString());
		Tap(Destination("Mamoonia"));
		Assert.Equal(UI_WorldMap.youAreHere.ToString(), UI_ErrorTip.instance.textContainer.text);
		Click(Destination("Badgetown"));
		Frames(35);
		Assert.True(!MapOpen && GM.sceneTransition.scene == SceneTag.newBadgetown_whitebox);
	}
}
