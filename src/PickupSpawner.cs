using System.Collections;
using UnityEngine;

/// <summary>
/// Makes goods burst out of something (a smashed rock, a dropped stack): each pickup flies in an arc to a spot
/// around where it came from and lands there, for the player to pick up. A machine that spits its goods out
/// (useSpitCurve) sends them in a high arc to the player, into the pockets if they have room.
/// </summary>
public class PickupSpawner : ManagerSingleton<PickupSpawner>
{
	/// <summary>
	/// While set (at a machine that spits its goods out), pickups fly to the player.
	/// </summary>
	public static bool useSpitCurve;

	public float flightTime = 0.5f;
	public float arcHeight = 1f;
	public float spitArcHeight = 2.5f;

	/// <summary>
	/// amt of the item bursts out at pos and scatters within spread of it; force scales the arc. The goods come in
	/// one pickup, or one pickup per item when separate; sparkle makes them sparkle. Goods meant for a scene the
	/// player is not in go straight to the pockets.
	/// </summary>
	public void ItemExplosion_New(CollectableItem item, int amt, Vector3 pos, float spread = 0.55f, SceneTag scene = SceneTag.notApplicable, bool sparkle = false, float force = 1f, bool separate = false)
	{
		if (item == null || amt <= 0)
		{
			return;
		}
		if (scene != SceneTag.notApplicable && scene != ServiceSingleton<GameManager>.I().WhatSceneAreWeIn())
		{
			InventoryManager.PlayerInventoryGetItem(item, true, 0, amt);
			return;
		}
		bool spit = useSpitCurve && Player.HasInstance;
		int pickups = separate ? amt : 1;
		for (int i = 0; i < pickups; i++)
		{
			Pickup p = new GameObject("Pickup_" + item.name).AddComponent<Pickup>();
			p.item = item;
			p.amount = separate ? 1 : amt;
			GameObject look = HelperMonkey.MakeMesh(item.GetWildMesh());
			look.transform.SetParent(p.transform, false);
			look.transform.localScale = Vector3.one * 0.5f * item.worldSizeMultiplier;
			if (sparkle)
			{
				StaticPickup.SparkleItem(look, item);
			}
			Vector3 land;
			if (spit)
			{
				land = Player.instance.transform.position;
			}
			else
			{
				Vector2 scatter = Random.insideUnitCircle * spread;
				float ground = Player.HasInstance ? Player.instance.transform.position.y : pos.y;
				land = new Vector3(pos.x + scatter.x, ground, pos.z + scatter.y);
			}
			p.transform.position = pos;
			p.StartCoroutine(p.Fly(pos, land, (spit ? spitArcHeight : arcHeight) * force, flightTime, spit));
		}
	}

	/// <summary>
	/// Goods in the air or on the ground; once landed, the player picks them up with the first button.
	/// </summary>
	public class Pickup : MonoBehaviour, IInteractable
	{
		public CollectableItem item;
		public int amount;
		public bool landed;

		public IEnumerator Fly(Vector3 from, Vector3 to, float height, float duration, bool collectOnLanding)
		{
			for (float t = 0f; t < duration; t += Time.deltaTime)
			{
				float k = t / duration;
				transform.position = Vector3.Lerp(from, to, k) + Vector3.up * (4f * height * k * (1f - k));
				yield return null;
			}
			transform.position = to;
			if (collectOnLanding && Collect())
			{
				yield break;
			}
			landed = true;
			Interactable interactable = gameObject.AddComponent<Interactable>();
			interactable.interactor = this;
			interactable.Init();
		}

		bool Collect()
		{
			if (!InventoryManager.PlayerInv().CanAcceptItem(item, amount))
			{
				return false;
			}
			InventoryManager.PlayerInventoryGetItem(item, true, 0, amount);
			AudioLibrary.Get().harvest.PlayRandom();
			Destroy(gameObject);
			return true;
		}

		public bool CanBeInteractedWith()
		{
			return landed;
		}

		public string[] FetchHeaders()
		{
			return new string[0];
		}

		public void DetermineAction(PlayerInteraction i)
		{
			if (i.btnPress != 0)
			{
				return;
			}
			if (!InventoryManager.PlayerInv().CanAcceptItem(item, amount))
			{
				i.completeAction += StaticPickup.CantGet;
				return;
			}
			i.completeAction += PickUp;
			i.animationTag = "plant";
			i.SetDelay(0.4f);
		}

		void PickUp(PlayerInteraction i)
		{
			Collect();
		}
	}
}
