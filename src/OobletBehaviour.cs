using UnityEngine;

/// <summary>
/// What an ooblet's body is doing in the world (following, wandering at home or in the wildlands); one at a
/// time, on the body beside its OobletController.
/// </summary>
public class OobletBehaviour : MonoBehaviour
{
	Transform wanderSpot;

	public OobletController OC()
	{
		return GetComponent<OobletController>();
	}

	public OobletStats Stats()
	{
		OobletController oc = OC();
		return oc == null ? null : oc.stats;
	}

	/// <summary>
	/// Sends the ooblet walking to a random point within radius of the centre.
	/// </summary>
	protected void WanderAround(Vector3 centre, float radius)
	{
		if (wanderSpot == null)
		{
			wanderSpot = new GameObject(name + "_wanderSpot").transform;
		}
		Vector2 r = Random.insideUnitCircle * radius;
		wanderSpot.position = centre + new Vector3(r.x, 0f, r.y);
		wanderSpot.rotation = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
		OobletController oc = OC();
		if (oc != null)
			oc.GoHere(wanderSpot, false);
	}

	protected virtual void OnDestroy()
	{
		if (wanderSpot != null)
			Destroy(wanderSpot.gameObject);
	}
}
