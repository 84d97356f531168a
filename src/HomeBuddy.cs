using UnityEngine;

/// <summary>
/// An ooblet at home on the player's farm: it wanders around where it was put, resting between walks.
/// </summary>
public class HomeBuddy : OobletBehaviour
{
	public enum oobstate
	{
		needTarget,
		walking,
		resting
	}

	/// <summary>
	/// The home buddies on the farm now.
	/// </summary>
	public static int homeBuddiesInScene;

	public oobstate state = oobstate.needTarget;
	public float wanderRadius = 5f;

	Vector3 home;
	float restUntil;

	void Awake()
	{
		homeBuddiesInScene++;
	}

	void Start()
	{
		home = transform.position;
	}

	void Update()
	{
		OobletController oc = OC();
		if (oc == null)
			return;
		switch (state)
		{
			case oobstate.needTarget:
				WanderAround(home, wanderRadius);
				state = oobstate.walking;
				break;
			case oobstate.walking:
				if (oc.ReachedTarget())
				{
					restUntil = Time.time + Random.Range(2f, 6f);
					state = oobstate.resting;
				}
				break;
			case oobstate.resting:
				if (Time.time >= restUntil)
					state = oobstate.needTarget;
				break;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (homeBuddiesInScene > 0)
			homeBuddiesInScene--;
	}
}
