/*
 * Checks that a grass field turns one blade per frame to face along the main camera's yaw while
 * ignoring its pitch, so three blades take three frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FaceForwardTests : ScenePathTest
{
	[Fact]
	public void TurnsOneGrassAFrame()
	{
		new GameObject("cam", typeof(Camera)) { tag = "MainCamera" }.transform.rotation = Quaternion.Euler(40, 90, 0);
		var f = new GameObject("field").AddComponent<FaceForward>();
		f.grasses = new[] { Add<Transform>(f, "a"), Add<Transform>(f, "b"), Add<Transform>(f, "c") };
		Frames(2);
		Assert.Equal(2, f.grasses.Count(g => (g.forward - Vector3.right).magnitude < 1e-3f));
		Frames(1);
		Assert.All(f.grasses, g => Near(Vector3.right, g.forward));
	}
}
