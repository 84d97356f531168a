/*
 * Places the town project marker prefab over a target, with a camera behind and above it, and
 * checks the layout. The marker floats over the target facing the camera, and its line runs
 * through three points. An aura and a sphere sit at the target, and the marker can be looked up by
 * its task tag. A second test moves the task to doneTimer and expects the marker and aura gone.
 */
using TownProjects;
using UnityEngine;
using Xunit;

public class TownProjectIndicatorTests : UIReadyTest
{
	Transform target;
	TownProjectIndicator marker;

	// The marker's prefab, placed over its task's target as the town would place it.
	void Make(bool dontLook = false)
	{
		// Camera behind and above the target, so the facing check has a clear direction.
		new GameObject("cam", typeof(Camera)) { tag = "MainCamera" }.transform.position = new Vector3(0, 5, -10);
		(target = new GameObject("well").transform).position = new Vector3(4, 0, 2);
		marker = Object.Instantiate(Resources.Load<GameObject>("Prefabs/TownProjectIndicator")).GetComponent<TownProjectIndicator>();
		marker.dontLook = dontLook;
		// The last argument is 2, and the marker is then expected two units above the target at
		// (4,2,2).
		marker.Init(target, TownProjectTag.legacy_cleanupTrash, 2);
		Frames(2);
	}

	/// <summary>
	/// Reads LineRenderer's private m_Positions array through reflection to get the line's points.
	/// </summary>
	Vector3[] Line() { return (Vector3[])typeof(LineRenderer).GetField("m_Positions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(marker.lr); }

	[Fact]
	public void FloatsAboveTarget_FacingCamera_LineAuraSphere()
	{
		Make();
		Near(new Vector3(4, 2, 2), marker.transform.position);
		Near((Camera.main.transform.position - marker.transform.position).normalized, marker.transform.forward);
		Assert.Equal(new[] { marker.indic.position + Vector3.up * 0.1f, marker.transform.position, target.position }, Line());
		Near(target.position, GameObject.Find("TownProjectAura(Clone)").transform.position);
		Near(target.position, marker.sphere.position);
		Assert.Same(marker, TownProjectIndicator.Find(TownProjectTag.legacy_cleanupTrash));
		// A second marker with dontLook set, checked only for the line's shape.
		Make(true);
		// With dontLook the middle point is halfway between the first point and the target,
		// dropped by 0.25.
		Assert.Equal(Vector3.Lerp(Line()[0], target.position, 0.5f) + Vector3.down * 0.25f, Line()[1]);
	}

	[Fact]
	public void GoesOnceTheTaskIsDone()
	{
		Make();
		TownProjectState.Get(TownProjectTag.legacy_cleanupTrash).status = TownProjectStatus.doneTimer;
		Frames(2);
		Assert.True(marker == null && GameObject.Find("TownProjectAura(Clone)") == null);
	}
}
