using UnityEngine;

/// <summary>
/// The body of an ooblet, in the world (OobletController) or drawn in the UI (UIOoblet): its stats, its
/// animator and the idle it plays.
/// </summary>
public class Ooblet : MonoBehaviour
{
	public OobletStats stats;
	public Animator animator;

	/// <summary>
	/// The idle played instead of the standard one, and its speed; null for the standard idle.
	/// </summary>
	public OobletAnimationGroup idleOverride;
	public float idleSpeed = 1f;
	public bool frozen;

	Renderer[] renderers;
	Material[] originalMaterials;

	public void SetStats(OobletStats s)
	{
		stats = s;
		if (animator == null)
			animator = GetComponentInChildren<Animator>();
	}

	/// <summary>
	/// The clip named "idle" in the animator is replaced by the group's clip for this ooblet's rig.
	/// </summary>
	public void OverrideIdle(OobletAnimationGroup group, float speed)
	{
		idleOverride = group;
		idleSpeed = speed;
		SetClip("idle", group);
	}

	protected void SetClip(string slot, OobletAnimationGroup group)
	{
		if (animator == null || stats == null || stats.oobletType == null)
			return;
		AnimatorOverrideController ovr = animator.runtimeAnimatorController as AnimatorOverrideController;
		if (ovr == null)
		{
			ovr = new AnimatorOverrideController(animator.runtimeAnimatorController);
			animator.runtimeAnimatorController = ovr;
		}
		ovr[slot] = group == null ? null : group.ClipFor(stats.GetRigType());
	}

	/// <summary>
	/// Shows the ooblet at the hook, as its child; called each frame by whatever draws it.
	/// </summary>
	public void BeDrawn(Transform hook)
	{
		if (hook == null)
			return;
		if (transform.parent != hook)
		{
			transform.SetParent(hook, false);
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
		}
		if (!gameObject.activeSelf)
			gameObject.SetActive(true);
	}

	/// <summary>
	/// Stops the animation where it is. With greyOut, every renderer takes the material given (a greyed-out
	/// silhouette); without, the ooblet's own materials come back.
	/// </summary>
	public void TryFreeze(bool greyOut = false, Material mat = null)
	{
		frozen = true;
		if (animator != null)
			animator.enabled = false;
		if (renderers == null)
		{
			renderers = GetComponentsInChildren<Renderer>(true);
			originalMaterials = new Material[renderers.Length];
			for (int i = 0; i < renderers.Length; i++)
				originalMaterials[i] = renderers[i].sharedMaterial;
		}
		for (int i = 0; i < renderers.Length; i++)
		{
			if (renderers[i] == null) continue;
			renderers[i].sharedMaterial = greyOut && mat != null ? mat : originalMaterials[i];
		}
	}
}
