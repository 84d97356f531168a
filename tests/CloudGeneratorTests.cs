/*
 * Adds CloudGenerator to an inactive object and sets its count, squash and height. Activating the
 * object then runs Awake with those values, which builds a spinning cloudParent and a bobbing
 * airShinies.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class CloudGeneratorTests : ScenePathTest
{
	[Fact]
	public void Awake_RingsSkyWithClouds()
	{
		var sky = new GameObject("sky");
		// The object is kept inactive so Awake waits until the fields are set.
		sky.SetActive(false);
		var gen = sky.AddComponent<CloudGenerator>();
		(gen.num, gen.squashAllAsGroupMultiplier, gen.offsetY) = (30, 0.5f, 7f);
		sky.SetActive(true);
		Transform parent = sky.transform.Find("cloudParent");
		Assert.Equal((30, 0.5f, 7f, 0.5f), (parent.childCount, parent.localScale.y, parent.position.y, parent.GetComponent<SpinAThing>().speed));
		foreach (Transform cloud in parent)
		{
			// Each cloud lies 400 to 600 units out, at or above the parent's plane. It is 10 to 15
			// wide, 0.4 times as tall, and casts no shadow.
			Assert.InRange(cloud.localPosition.magnitude, 399.9f, 600.1f);
			Assert.InRange(cloud.localScale.x, 10f, 15f);
			Assert.Equal((cloud.localScale.x * 0.4f, true, ShadowCastingMode.Off), (cloud.localScale.y, cloud.localPosition.y >= 0, cloud.GetComponent<MeshRenderer>().shadowCastingMode));
			Assert.Contains(cloud.GetComponent<MeshFilter>().sharedMesh, GraphicsLibrary.Get().clouds);
		}
		Frames(3);
		// airShinies stays under the sky and bobs with amplitude 70 around a height of 70.
		Assert.Equal((sky.transform, 70f * Mathf.Sin(10f * Time.time) + 70f), (gen.airShinies.parent, gen.airShinies.localPosition.y));
	}
}
