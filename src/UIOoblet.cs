using UnityEngine;

/// <summary>
/// A copy of an ooblet's body made to be drawn in the UI (lists, info pages, the printer). Made by
/// OobletStats.UIOoblet; it lives under the hook that draws it and goes with it.
/// </summary>
public class UIOoblet : Ooblet
{
	public bool stencil;
	public bool shadow;
	public OobletAnimationGroup playing;
	public float playingUntil;

	public static UIOoblet Create(OobletStats stats)
	{
		OobletSpeciesData data = stats.oobletType;
		GameObject go = data != null && data.prefab != null ? Instantiate(data.prefab) : new GameObject(stats.species.ToString());
		go.name = "UIOoblet_" + stats.species.ToString();
		// The copy only stands and animates: a world body's movement and behaviours are taken off.
		foreach (OobletBehaviour b in go.GetComponents<OobletBehaviour>())
			Destroy(b);
		OobletController oc = go.GetComponent<OobletController>();
		if (oc != null)
			Destroy(oc);
		UIOoblet ui = go.GetComponent<UIOoblet>();
		if (ui == null)
			ui = go.AddComponent<UIOoblet>();
		ui.SetStats(stats);
		if (data != null)
			data.ApplyVariation(go, stats.rarity);
		// A UI copy is scaled as its ooblet is, by the potions it drank.
		go.transform.localScale = Vector3.one * OobletController.SizeFor(stats);
		return ui;
	}

	public void SetLook(bool useStencil, bool useShadow)
	{
		stencil = useStencil;
		shadow = useShadow;
		Transform s = transform.Find("shadow");
		if (s != null)
			s.gameObject.SetActive(useShadow);
	}

	/// <summary>
	/// Plays the group's clip for this ooblet's rig once, then goes back to its idle.
	/// </summary>
	public void PlayAnimation(OobletAnimationGroup group)
	{
		playing = group;
		playingUntil = Time.time + 1.5f;
		SetClip("action", group);
	}

	public void ParticleEffect(GameObject effect)
	{
		if (effect == null)
			return;
		GameObject fx = Instantiate(effect, transform.position, Quaternion.identity);
		fx.transform.SetParent(transform, true);
	}

	void Update()
	{
		if (playing != null && Time.time > playingUntil)
		{
			playing = null;
			SetClip("action", null);
		}
	}
}
