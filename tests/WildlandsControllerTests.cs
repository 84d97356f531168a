/*
 * Tests which wildlands areas open at a stored level, and that a player standing in a closed area
 * is moved out. Wilds sets the level and builds a controller with three areas at x = 0, 100 and
 * 200. It then waits one frame so the controller can apply that level.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class WildlandsControllerTests : SceneObjectTest
{
	WildlandsController Wilds(int storedLevel)
	{
		WorldManager.I().wildlandsLevel = storedLevel;
		var wc = SceneObject<WildlandsController>(c =>
		{
			c.spicy = Area(c, out c.spicyArea, 0);
			c.fishing = Area(c, out c.fishingArea, 100);
			c.nurnyMine = Area(c, out c.nurnyArea, 200);
		});
		Frames(1);
		return wc;
	}

	/// <summary>
	/// Each area gets a child transform as its traffic cone and one obstacle circle of scale 20
	/// placed at x.
	/// </summary>
	static WildlandsController.WildlandsArea Area(Component root, out Transform bounds, float x)
	{
		bounds = Child(root, "area" + x);
		var circle = Child(bounds, "radius");
		circle.position = new Vector3(x, 0, 0);
		circle.localScale = Vector3.one * 20f;
		return new WildlandsController.WildlandsArea { obstacles = new[] { circle.gameObject }, trafficCone = bounds.gameObject };
	}

	[Fact]
	public void AnArea_OpensAtItsLevel()
	{
		var wc = Wilds(5);
		// At level 5 fishing is enabled with its obstacle hidden, while the nurny mine stays
		// disabled with its obstacle active.
		True(wc.fishing.enabled && !wc.fishingArea.Find("radius").gameObject.activeSelf);
		True(!wc.nurnyMine.enabled && wc.nurnyArea.Find("radius").gameObject.activeSelf);
	}

	[Fact]
	public void APlayerInAClosedArea_IsSentOut()
	{
		var player = new GameObject("player").AddComponent<Player>();
		Wilds(4);
		Frames(6);
		// The spicy area at x = 0 is open at level 4, so a player at x = 5 stays put.
		player.transform.position = new Vector3(5, 0, 0);
		Frames(1);
		Equal(new Vector3(5, 0, 0), player.transform.position);
		player.transform.position = new Vector3(105, 0, 0);
		Frames(6);
		// At level 4 the fishing area is closed, so six frames after the player steps to x = 105
		// they are at (-50, 0, 3).
		Equal(new Vector3(-50, 0, 3), player.transform.position);
	}
}
