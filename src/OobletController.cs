using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// An ooblet's body in the world: walks where it is sent, plays its reactions, and wears the behaviour
/// (follow baby, home buddy, deposited) that its status gives it. Made by OobletSpeciesData.SpawnOoblet. An ooblet
/// at home or left in the wildlands can be asked to follow the player again.
/// </summary>
public class OobletController : Ooblet, IInteractable
{
	public float walkSpeed = 2.5f;
	public float runSpeed = 5f;
	public const float arriveDistance = 0.15f;

	Transform target;
	bool moving;
	bool run;

	/// <summary>
	/// The face shown for now, and when it goes back to the ooblet's own.
	/// </summary>
	public FaceData faceOverride;
	float faceRevertTime;

	public NavMeshAgent NavAgent()
	{
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		if (agent == null)
			agent = gameObject.AddComponent<NavMeshAgent>();
		return agent;
	}

	/// <summary>
	/// Walks (or runs) to the target's position and turns as it faces.
	/// </summary>
	public void GoHere(Transform t, bool running)
	{
		target = t;
		run = running;
		moving = t != null;
		NavAgent().isStopped = false;
	}

	public bool ReachedTarget()
	{
		if (target == null)
			return true;
		return !moving && Vector3.Distance(transform.position, target.position) <= arriveDistance;
	}

	/// <summary>
	/// Code moves the body by hand from here on: the nav agent lets go and walking stops.
	/// </summary>
	public void DisableForBeingMovedInCode()
	{
		moving = false;
		NavMeshAgent agent = NavAgent();
		agent.velocity = Vector3.zero;
		agent.enabled = false;
	}

	public void ResumeNavMeshAgentControl()
	{
		NavAgent().enabled = true;
	}

	void Update()
	{
		if (faceOverride != null && Time.time >= faceRevertTime)
			faceOverride = null;

		if (!moving || target == null)
			return;
		NavMeshAgent agent = NavAgent();
		if (!agent.enabled || agent.isStopped)
			return;
		Vector3 to = target.position - transform.position;
		float step = (run ? runSpeed : walkSpeed) * Time.deltaTime;
		if (to.magnitude <= Mathf.Max(step, arriveDistance))
		{
			transform.position = target.position;
			transform.rotation = target.rotation;
			agent.velocity = Vector3.zero;
			moving = false;
			return;
		}
		Vector3 dir = to.normalized;
		transform.position += dir * step;
		agent.velocity = dir * (run ? runSpeed : walkSpeed);
		Vector3 flat = new Vector3(dir.x, 0f, dir.z);
		if (flat.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation(flat);
	}

	public void PlayStarjump()
	{
		SetClip("action", OobletLibrary.Get().starjump);
	}

	/// <summary>
	/// Shows the face for that many seconds, then the ooblet's own face comes back.
	/// </summary>
	public void AnimateFaceAndThenRevert(FaceData face, float seconds)
	{
		faceOverride = face;
		faceRevertTime = Time.time + seconds;
		FaceAnimator fa = GetComponentInChildren<FaceAnimator>();
		if (fa != null && face != null)
			fa.DisplayFreezeFrame(face.brow, face.eye, face.mouth);
	}

	public void PotionEffect()
	{
		GameObject fx = OobletLibrary.Get().potionEffect;
		if (fx != null)
			Instantiate(fx, transform.position, Quaternion.identity);
	}

	/// <summary>
	/// Each potion step makes the ooblet a quarter bigger or smaller than the last.
	/// </summary>
	public static float SizeFor(OobletStats s)
	{
		return Mathf.Pow(1.25f, s == null ? 0 : s.embiggened_state);
	}

	/// <summary>
	/// Grows or shrinks to the size its potions give it, times the multiplier, over duration seconds.
	/// </summary>
	public void ScaleToAppropriateSize(float duration, float multiplier)
	{
		Vector3 to = Vector3.one * SizeFor(stats) * multiplier;
		if (duration <= 0f || !gameObject.activeInHierarchy)
		{
			transform.localScale = to;
			return;
		}
		StartCoroutine(ScaleRoutine(to, duration));
	}

	IEnumerator ScaleRoutine(Vector3 to, float duration)
	{
		Vector3 from = transform.localScale;
		float t = 0f;
		while (t < duration)
		{
			t += Time.deltaTime;
			transform.localScale = Vector3.Lerp(from, to, t / duration);
			yield return null;
		}
		transform.localScale = to;
	}

	/// <summary>
	/// A puff of smoke and the body is gone.
	/// </summary>
	public void PoofDestroy()
	{
		GameObject fx = OobletLibrary.Get().poofEffect;
		if (fx != null)
			Instantiate(fx, transform.position, Quaternion.identity);
		if (stats != null && stats.oobletInWorld == gameObject)
			stats.oobletInWorld = null;
		Destroy(gameObject);
	}

	public bool CanBeInteractedWith()
	{
		return GetComponent<HomeBuddy>() != null || GetComponent<DepositedOoblet>() != null;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
			i.completeAction += AskToFollow;
	}

	void AskToFollow(PlayerInteraction i)
	{
		OobletBehaviour buddy = GetComponent<HomeBuddy>();
		if (buddy == null)
			buddy = GetComponent<DepositedOoblet>();
		ManagerSingleton<UIManager>.I().GetPanel<UI_HomebuddyDialog>().Init(buddy);
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}

	public FollowBaby BecomeFollowBaby()
	{
		if (stats != null)
			stats.status = OobletStats.Status.following;
		return BecomeBehaviour<FollowBaby>();
	}

	/// <summary>
	/// Leaves every other behaviour and takes this one (OobletBehaviour itself: none).
	/// </summary>
	public T BecomeBehaviour<T>() where T : OobletBehaviour
	{
		T keep = null;
		foreach (OobletBehaviour b in GetComponents<OobletBehaviour>())
		{
			if (keep == null && b.GetType() == typeof(T))
				keep = (T)b;
			else
				Destroy(b);
		}
		if (keep == null && typeof(T) != typeof(OobletBehaviour))
			keep = gameObject.AddComponent<T>();
		return keep;
	}
}
