using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dresses a body in the clothes the player wears: each worn item's wearable meshes hang from the body's
/// joint for their hook. Refresh() dresses every such body again, after something is put on or taken off.
/// </summary>
public class WearableMesh : MonoBehaviour
{
	static readonly List<WearableMesh> bodies = new List<WearableMesh>();

	/// <summary>
	/// The joints of the body, by WearableHook; a missing joint is the body itself.
	/// </summary>
	public Transform[] hooks = new Transform[0];

	readonly List<GameObject> attached = new List<GameObject>();

	void OnEnable()
	{
		bodies.Add(this);
		Dress();
	}

	void OnDisable()
	{
		bodies.Remove(this);
	}

	public static void Refresh()
	{
		for (int i = 0; i < bodies.Count; i++)
		{
			bodies[i].Dress();
		}
	}

	void Dress()
	{
		for (int i = 0; i < attached.Count; i++)
		{
			if (attached[i] != null)
			{
				Destroy(attached[i]);
			}
		}
		attached.Clear();
		if (!ManagerSingleton<InventoryManager>.HasInstance)
		{
			return;
		}
		foreach (WearableItem worn in ManagerSingleton<InventoryManager>.instance.wornItems)
		{
			if (worn == null)
			{
				continue;
			}
			foreach (CollectableItem.WearableMesh wm in worn.GetWearableMeshes())
			{
				GameObject go = wm.CreateAttachable();
				if (go == null)
				{
					continue;
				}
				go.transform.SetParent(Hook(wm.hook), false);
				go.transform.localPosition = wm.pos;
				go.transform.localRotation = Quaternion.Euler(wm.rot);
				go.transform.localScale = wm.scale;
				attached.Add(go);
			}
		}
	}

	Transform Hook(WearableHook hook)
	{
		int i = (int)hook;
		if (i < hooks.Length && hooks[i] != null)
		{
			return hooks[i];
		}
		return transform;
	}
}
