using UnityEngine;

/// <summary>
/// An ooblet of the player's entourage: it keeps to its place in the line behind the player while doFollow
/// is set, and runs to catch up when left far behind.
/// </summary>
public class FollowBaby : OobletBehaviour
{
	public bool doFollow = true;
	public Transform following;
	public float gap = 0.9f;
	public float runDistance = 6f;

	Transform place;

	/// <summary>
	/// Starts following the player; snapToPlayer puts the ooblet in its place at once.
	/// </summary>
	public void Init(bool snapToPlayer, Player player)
	{
		following = player == null ? null : player.transform;
		doFollow = true;
		if (place == null)
			place = new GameObject(name + "_followPlace").transform;
		PlacePosition();
		if (snapToPlayer && following != null)
			transform.position = place.position;
	}

	/// <summary>
	/// The place in the line: behind the player, one gap further for each follow baby before this one.
	/// </summary>
	void PlacePosition()
	{
		if (following == null || place == null)
			return;
		FollowBaby[] all = FindObjectsOfType<FollowBaby>();
		int slot = 0;
		for (int i = 0; i < all.Length; i++)
		{
			if (all[i] == this) { slot = i; break; }
		}
		place.position = following.position - following.forward * gap * (slot + 1);
		place.rotation = following.rotation;
	}

	void Update()
	{
		if (!doFollow || following == null)
			return;
		PlacePosition();
		OobletController oc = OC();
		if (oc == null)
			return;
		float distance = Vector3.Distance(transform.position, place.position);
		if (distance > OobletController.arriveDistance)
			oc.GoHere(place, distance > runDistance);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (place != null)
			Destroy(place.gameObject);
	}
}
