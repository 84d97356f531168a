using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An NPC drawn in a panel, one per NPC at a time, at the hook the panel gives.
/// </summary>
public class UINPC : MonoBehaviour
{
	public NPCName npc;
	public Transform mouth;

	static readonly Dictionary<NPCName, UINPC> drawn = new Dictionary<NPCName, UINPC>();

	/// <summary>
	/// The NPC drawn at the hook, made if it is not drawn yet, moved there if it is.
	/// </summary>
	public static UINPC Get(NPCName npc, Transform hook)
	{
		UINPC ui = Gat(npc);
		if (ui == null)
		{
			StaticNPCData data = StaticNPCData.Get(npc);
			GameObject go = data != null && data.prefab != null ? Instantiate(data.prefab) : new GameObject(npc.ToString());
			NPCController walker = go.GetComponent<NPCController>();
			if (walker != null) Destroy(walker);
			ui = go.AddComponent<UINPC>();
			ui.npc = npc;
			Transform m = go.transform.Find("mouth");
			ui.mouth = m != null ? m : go.transform;
			drawn[npc] = ui;
		}
		ui.transform.SetParent(hook, false);
		ui.transform.localPosition = Vector3.zero;
		ui.transform.localRotation = Quaternion.identity;
		return ui;
	}

	public static void BeDrawn(NPCName npc, Transform hook)
	{
		Get(npc, hook);
	}

	/// <summary>
	/// The NPC as drawn now, or null.
	/// </summary>
	public static UINPC Gat(NPCName npc)
	{
		UINPC ui;
		if (drawn.TryGetValue(npc, out ui) && ui != null)
			return ui;
		drawn.Remove(npc);
		return null;
	}

	public static void End(NPCName npc)
	{
		UINPC ui = Gat(npc);
		if (ui != null)
			Destroy(ui.gameObject);
		drawn.Remove(npc);
	}

	public void OverrideAnimation(AnimationClip clip)
	{
		// The clip stands in for the idle of the NPC's animator.
		Animator anim = GetComponentInChildren<Animator>();
		if (anim == null || clip == null) return;
		AnimatorOverrideController over = new AnimatorOverrideController(anim.runtimeAnimatorController);
		over["idle"] = clip;
		anim.runtimeAnimatorController = over;
	}
}
