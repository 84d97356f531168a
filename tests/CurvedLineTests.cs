/*
 * Rounds the inner corner of an L-shaped path with CurvedLine.RadiusCorners. One pass at radius 2
 * puts a point 2 back from the corner, and two passes at radius 3 give six points.
 */
using UnityEngine;
using Xunit;

public class CurvedLineTests : ScenePathTest
{
	[Fact]
	public void RadiusCorners_SplitsInnerCorners()
	{
		var pts = new[] { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 1) };
		Vector3[] once = CurvedLine.RadiusCorners(pts, 1, 2f), twice = CurvedLine.RadiusCorners(pts, 2, 3f);
		Assert.Equal((4, 6), (once.Length, twice.Length));
		Near(pts[0], once[0]);
		Near(new Vector3(8, 0, 0), once[1]);
		Near(pts[2], once[2]);
		Near(pts[2], once[3]);
		Near(new Vector3(6.001f, 0, 0), twice[1]);
	}
}
