/*
 * Builds a balloon controller by hand, with a tilted main camera, four two-point ropes and fixed
 * bob and height values. It then holds the vertical axis for ten frames and checks where the body,
 * balloon, basket and ropes end up.
 */
using UnityEngine;
using Xunit;

public class BalloonControllerTests : ScenePathTest
{
	[Fact]
	public void SteersByCamera_Bobs_BasketOnRope()
	{
		new GameObject("cam", typeof(Camera)) { tag = "MainCamera" }.transform.rotation = Quaternion.Euler(30, 90, 0);
		InputController.I();
		var b = new GameObject("steer").AddComponent<BalloonController>();
		(b.balloon, b.lookBasket) = (Add<Transform>(b, "balloon"), Add<Transform>(b, "basket"));
		var end = new GameObject("end").transform;
		end.position = Vector3.right;
		Transform[] Rope() => new[] { new GameObject("rope").transform, end };
		(b.ropeA, b.ropeB, b.ropeC, b.ropeD) = (Rope(), Rope(), Rope(), Rope());
		(b.bobSpeed, b.bobAmplitude, b.height, b.heightDifference, b.tiltHeight, b.lerpSpeed) = (1f, 2f, 10f, 3f, 5f, 5f);
		var pad = Rewired.ReInput.players.GetPlayer(0);
		pad.SetAxis("Vertical Movement", 1f);
		Frames(10);
		// The x of 3 comes from ten frames of forward input. The y is height 10 plus the bob:
		// amplitude 2 times sin(1) at bob speed 1.
		Near(new Vector3(3, 10 + 2 * Mathf.Sin(1), 0), b.transform.position);
		Assert.True(b.balloon.parent == null && b.balloon.position.x < 3 && b.balloon.forward.x > 0);
		Assert.Equal(3f, Vector3.Distance(b.lookBasket.position, b.balloon.position), 3);
		Near(Vector3.right, b.ropeD[0].forward);
	}
}
