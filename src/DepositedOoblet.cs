/*
 * Runs a three-state wander loop around the spot the ooblet stood on at Start. needTarget asks for
 * a walk and switches straight to walking, walking turns to resting once the controller reports
 * the target reached, and resting goes back to needTarget after 3 to 8 seconds. Nothing happens
 * while OC() returns null.
 */
using UnityEngine;

/// <summary>
/// An ooblet left in the wildlands: it wanders around the deposit spot, resting between walks.
/// </summary>
public class DepositedOoblet : OobletBehaviour
{
	public enum State
	{
		needTarget,
		walking,
		resting
	}

	public State state = State.needTarget;
	public float wanderRadius = 6f;

	Vector3 home;
	float restUntil;

	void Start()
	{
		// Captured only once, so moving the object later does not move the wander centre.
		home = transform.position;
	}

	public void EnterState(State s)
	{
		state = s;
		switch (s)
		{
			case State.needTarget:
				WanderAround(home, wanderRadius);
				state = State.walking;
				break;
			case State.resting:
				// The pause is drawn anew on each rest, e.g. Time.time 100 and a draw of 5 gives
				// restUntil 105.
				restUntil = Time.time + Random.Range(3f, 8f);
				break;
		}
	}

	void Update()
	{
		OobletController oc = OC();
		if (oc == null)
			return;
		if (state == State.walking && oc.ReachedTarget())
			EnterState(State.resting);
		else if (state == State.resting && Time.time >= restUntil)
			EnterState(State.needTarget);
		else if (state == State.needTarget)
			EnterState(State.needTarget);
	}
}
