/*
 * Floats a marker above a target for one town project and draws a three-point line from the
 * indicator down to the target. It also spawns an aura at the target that OnDestroy removes. Every
 * frame it checks the project state and destroys itself once the project or its timer is done.
 * Find returns the first indicator in the scene with a given tag.
 */
using System;
using UnityEngine;

public class TownProjectIndicator : MonoBehaviour
{
	public Transform target;

	public TownProjects.TownProjectTag tag;

	public LineRenderer lr;

	public Transform indic;

	public float dist = 0.9f;

	public GameObject aura;

	private GameObject instancedAura;

	public bool dontLook;

	public Transform sphere;
	/// <summary>
	/// Returns the first match found among active objects, or null if there is none.
	/// </summary>
	public static TownProjectIndicator Find(TownProjects.TownProjectTag t)
	{
		TownProjectIndicator[] indicators = UnityEngine.Object.FindObjectsOfType<TownProjectIndicator>();
		for (int i = 0; i < indicators.Length; i++)
		{
			if (indicators[i].tag == t) {
				return indicators[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Until Init sets target, LateUpdate does nothing. The aura is created at the target's
	/// position but not parented, so it stays where it spawned.
	/// </summary>
	public void Init(Transform targ, TownProjects.TownProjectTag t, float _dist)
	{
		this.dist = _dist;
		this.tag = t;
		this.target = targ;
		if (this.lr) {
			this.lr.positionCount = 3;
		}
		if (this.aura) {
			this.instancedAura = UnityEngine.Object.Instantiate<GameObject>(this.aura, targ.transform.position, this.aura.transform.rotation);
		}
	}

	/// <summary>
	/// Runs after Update, so the marker follows the target's latest position, dist units above it;
	/// for example, 0.9 above by default.
	/// </summary>
	private void LateUpdate()
	{
		if (this.target == null) {
			return;
		}
		base.transform.position = this.target.transform.position + Vector3.up * this.dist;
		this.LR();
		if (!this.dontLook) {
			base.transform.LookAt(Camera.main.transform);
		}
		if (TownProjectState.Get(this.tag, true).IsDoneOrTimerDone()) {
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void OnDestroy()
	{
		if (this.instancedAura != null) {
			UnityEngine.Object.Destroy(this.instancedAura);
		}
	}

	/// <summary>
	/// In facing mode the line runs from the indicator to this marker to the target. With dontLook,
	/// the middle point sits at the midpoint dropped by 0.25, so a start at height 2 and an end at
	/// 0 give a middle at 0.75. When lr is null, the sphere is not updated either.
	/// </summary>
	private void LR()
	{
		if (this.lr == null) {
			return;
		}
		if (!this.lr.enabled) {
			this.lr.enabled = true;
		}
		if (!this.dontLook) {
			this.lr.SetPosition(0, this.indic.position + Vector3.up * 0.1f);
			this.lr.SetPosition(1, base.transform.position);
			this.lr.SetPosition(2, this.target.position);
		}
		else {
			Vector3 start = this.indic.position + Vector3.up * 0.1f;
			Vector3 end = this.target.position;
			this.lr.SetPosition(0, start);
			this.lr.SetPosition(1, Vector3.Lerp(start, end, 0.5f) + Vector3.down * 0.25f);
			this.lr.SetPosition(2, end);
		}
		this.sphere.rotation = Quaternion.identity;
		this.sphere.position = this.target.position;
	}
}
