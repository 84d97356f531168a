using UnityEngine;

/// <summary>
/// An NPC in the scene: it walks to where it is sent and stands at its stand point.
/// </summary>
public class NPCController : MonoBehaviour
{
	public NPCName npc;
	public float walkSpeed = 2f;
	/// <summary>
	/// Stays where it was put (a boatman in his boat), walking nowhere.
	/// </summary>
	public bool stayStill;

	Transform target;

	public static NPCController Get(NPCName npc)
	{
		NPCController inScene = NPCStatus.Get(npc).npcInScene;
		if (inScene != null) return inScene;
		NPCController[] all = FindObjectsOfType<NPCController>();
		for (int i = 0; i < all.Length; i++)
		{
			if (all[i].npc == npc)
				return all[i];
		}
		return null;
	}

	public void WalkToHere(Transform where)
	{
		target = where;
	}

	public bool ReachedTarget()
	{
		return target == null || Vector3.Distance(transform.position, target.position) < 0.1f;
	}

	void Update()
	{
		if (stayStill) return;
		Transform goal = target != null ? target : NPCStatus.Get(npc).standPoint;
		if (goal == null) return;
		Vector3 to = goal.position - transform.position;
		to.y = 0f;
		if (to.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation(to);
		transform.position = Vector3.MoveTowards(transform.position, goal.position, walkSpeed * Time.deltaTime);
	}
}
