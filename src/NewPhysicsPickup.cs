using UnityEngine;

/// <summary>
/// A loose thing in the world (a ball, a can) that the player can pick up, carry in the hand and throw: the first
/// context button picks it up, and again throws it ahead. One is carried at a time.
/// </summary>
public class NewPhysicsPickup : MonoBehaviour, IInteractable
{
	public static NewPhysicsPickup carried;

	public float throwSpeed = 6f;

	public static TextObject pickUp;
	public static TextObject throwIt;

	Rigidbody body;

	public static void LocalizeStrings()
	{
		pickUp = TextObject.Create("NewPhysicsPickup/pickUp", "Pick up");
		throwIt = TextObject.Create("NewPhysicsPickup/throw", "Throw");
	}

	void Awake()
	{
		body = GetComponent<Rigidbody>();
	}

	public bool CanBeInteractedWith()
	{
		return carried == null || carried == this;
	}

	public string[] FetchHeaders()
	{
		return new string[] { (carried == this ? throwIt : pickUp).ToString() };
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress != 0)
			return;
		if (carried == this)
			i.completeAction += Throw;
		else
			i.completeAction += PickUp;
	}

	void PickUp(PlayerInteraction i)
	{
		carried = this;
		transform.SetParent(Player.instance.hand, false);
		transform.localPosition = Vector3.zero;
		if (body != null)
		{
			body.useGravity = false;
			body.velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Lets go of it, flying forward and up from the player.
	/// </summary>
	void Throw(PlayerInteraction i)
	{
		carried = null;
		transform.SetParent(null, true);
		if (body != null)
		{
			body.useGravity = true;
			body.velocity = (Player.instance.transform.forward + Vector3.up).normalized * throwSpeed;
		}
	}

	void OnDestroy()
	{
		if (carried == this)
			carried = null;
	}
}
