using UnityEngine;
using Xunit;

public class ClampRotationTests : G0Test
{
	[Fact]
	public void FootTurnsNoFurtherThanAllowed()
	{
		data.testMaxAngleFeet = 30f;
		var foot = new GameObject("foot").AddComponent<ClampRotation>();
		foot.desiredRot = Quaternion.Euler(0, 10, 0);
		foot.transform.localRotation = Quaternion.Euler(0, 70, 0);
		Frames(1);
		Assert.Equal(40f, foot.transform.localEulerAngles.y, 2);
		foot.transform.localRotation = Quaternion.Euler(0, -10, 0);
		Frames(1);
		Assert.Equal(350f, foot.transform.localEulerAngles.y, 2);
	}
}
