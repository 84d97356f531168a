using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prize machine: the player feeds it tokens (UI_Gotsapon) and it spits out one of its prizes, one the player
/// has never had while there are such.
/// </summary>
public class Gotsapon : MonoBehaviour, IInteractable
{
	[Serializable]
	public class Prizes
	{
		public OobletsItem[] items = new OobletsItem[0];
	}

	public Prizes possibleItems = new Prizes();
	public Transform pickupHook;
	public CameraSetting camSetting;
	public float spitDelay = 0.6f;

	public bool CanBeInteractedWith()
	{
		return true;
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			i.completeAction += PlayGotsapon;
		}
	}

	void PlayGotsapon(PlayerInteraction i)
	{
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene_noFrame);
		if (camSetting != null)
		{
			CameraLerp.instance.ChangeTarget(transform, false);
			CameraLerp.instance.SwitchState(camSetting);
			CameraLerp.instance.InstantSnapToState();
		}
		ManagerSingleton<UIManager>.I().GetPanel<UI_Gotsapon>().Init(this);
	}

	/// <summary>
	/// A prize can come out while the player has never owned it.
	/// </summary>
	public bool CanBeGot(CollectableItem item)
	{
		return item != null && !ManagerSingleton<Stats.Statistics>.I().PlayerHasOwnedThis(item);
	}

	/// <summary>
	/// The tokens are paid: a prize comes out, then the player is let go.
	/// </summary>
	public void Gimme()
	{
		StartCoroutine(Spit(PickPrize()));
	}

	/// <summary>
	/// A prize not had yet, at random; when the player has had them all, any of them.
	/// </summary>
	CollectableItem PickPrize()
	{
		List<CollectableItem> notHad = new List<CollectableItem>();
		List<CollectableItem> all = new List<CollectableItem>();
		foreach (OobletsItem o in possibleItems.items)
		{
			CollectableItem item = o as CollectableItem;
			if (item == null)
			{
				continue;
			}
			all.Add(item);
			if (CanBeGot(item))
			{
				notHad.Add(item);
			}
		}
		List<CollectableItem> pool = notHad.Count > 0 ? notHad : all;
		return pool.Count == 0 ? null : pool[UnityEngine.Random.Range(0, pool.Count)];
	}

	IEnumerator Spit(CollectableItem prize)
	{
		HelperMonkey.I().PopThis(transform);
		yield return new WaitForSeconds(spitDelay);
		PickupSpawner.useSpitCurve = true;
		PickupSpawner.I().ItemExplosion_New(prize, 1, pickupHook != null ? pickupHook.position : transform.position);
		PickupSpawner.useSpitCurve = false;
		Exit();
	}

	/// <summary>
	/// Back to normal play.
	/// </summary>
	public void Exit()
	{
		ServiceSingleton<GameManager>.I().GoToNormalState();
		CameraLerp.InstantDefault();
	}
}
