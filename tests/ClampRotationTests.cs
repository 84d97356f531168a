/*
 * Sets a foot's desired yaw to 10 and checks that turns of 70 and -30 are clamped to 10 plus or
 * minus Data.testMaxAngleFeet. The second limit reads as 370 minus that, because Unity reports yaw
 * in 0 to 360.
 */
using UnityEngine;
using Xunit;

public class ClampRotationTests : ScenePathTest
{
	[Fact]
	public void FootTurnsNoFurtherThanAllowed()
	{
		var foot = new GameObject("foot").AddComponent<ClampRotation>();
		foot.desiredRot = Quaternion.Euler(0, 10, 0);
		foot.transform.localRotation = Quaternion.Euler(0, 70, 0);
		Frames(1);
		Assert.Equal(10f + Data.testMaxAngleFeet, foot.transform.localEulerAngles.y, 0);
		foot.transform.localRotation = Quaternion.Euler(0, -30, 0);
		Frames(1);
		Assert.Equal(370f - Data.testMaxAngleFeet, foot.transform.localEulerAngles.y, 0);
	}
}
