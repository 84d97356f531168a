using TownProjects;
using UnityEngine;
using Xunit;

public class TownProjectIndicatorTests : G3Test
{
	Transform target;
	TownProjectIndicator marker;

	void Make(bool dontLook = false)
	{
		new GameObject("cam", typeof(Camera)) { tag = "MainCamera" }.transform.position = new Vector3(0, 5, -10);
		(target = new GameObject("well").transform).position = new Vector3(4, 0, 2);
		marker = new GameObject("marker").AddComponent<TownProjectIndicator>();
		(marker.lr, marker.aura, marker.dontLook) = (marker.gameObject.AddComponent<LineRenderer>(), new GameObject("aura"), dontLook);
		(marker.indic, marker.sphere) = (Go("indic", marker.transform).transform, Go("sphere", marker.transform).transform);
		marker.Init(target, TownProjectTag.legacy_cleanupTrash, 2);
		Frames(2);
	}

	Vector3[] Line() { return (Vector3[])Get(marker.lr, "m_Positions"); }

	[Fact]
	public void FloatsAboveTarget_FacingCamera_LineAuraSphere()
	{
		Make();
		Near(new Vector3(4, 2, 2), marker.transform.position);
		Near((Camera.main.transform.position - marker.transform.position).normalized, marker.transform.forward);
		Assert.Equal(new[] { marker.indic.position + Vector3.up * 0.1f, marker.transform.position, target.position }, Line());
		Near(target.position, GameObject.Find("aura(Clone)").transform.position);
		Near(target.position, marker.sphere.position);
		Assert.Same(marker, TownProjectIndicator.Find(TownProjectTag.legacy_cleanupTrash));
		Make(true);
		Assert.Equal(Vector3.Lerp(Line()[0], target.position, 0.5f) + Vector3.down * 0.25f, Line()[1]);
	}

	[Fact]
	public void GoesOnceTheTaskIsDone()
	{
		Make();
		TownProjectState.Get(TownProjectTag.legacy_cleanupTrash).status = TownProjectStatus.doneTimer;
		Frames(2);
		Assert.True(marker == null && GameObject.Find("aura(Clone)") == null);
	}
}
