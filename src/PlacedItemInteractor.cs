using System.Collections.Generic;
using TileStuff;
using UnityEngine;

/// <summary>
/// A placed piece in the world (made by PlaceableItem.RenderInWorld): the player's actions on it go to its
/// furniture data (pwi2), and it shows what stands on its surface and whether its lamp is lit.
/// </summary>
public class PlacedItemInteractor : MonoBehaviour, IInteractable
{
	public TileObject_Furniture pwi2;
	public PlaceableItem item;

	readonly List<GameObject> onSurface = new List<GameObject>();

	public void Init(TileObject_Furniture furnData, PlaceableItem placed)
	{
		pwi2 = furnData;
		item = placed;
		gameObject.name = placed.name;
	}

	public bool CanBeInteractedWith()
	{
		return pwi2 != null && pwi2.isAssignedTo;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		pwi2.DetermineAction(i);
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}

	/// <summary>
	/// Shows each thing held on the piece's surface at its hook, in the order they were put there.
	/// </summary>
	public void RefreshSurface()
	{
		for (int k = 0; k < onSurface.Count; k++)
		{
			if (onSurface[k] != null)
			{
				Destroy(onSurface[k]);
			}
		}
		onSurface.Clear();
		Vector3[] hooks = item.surfaceProperties == null ? null : item.surfaceProperties.hooks;
		if (hooks == null || pwi2.contents == null)
		{
			return;
		}
		for (int k = 0; k < pwi2.contents.itms.Count && k < hooks.Length; k++)
		{
			InventoryCell cell = pwi2.contents.itms[k];
			if (cell.IsEmpty())
			{
				continue;
			}
			Transform shown = cell.template.DrawOnSurface(false, pwi2.rot, k);
			shown.SetParent(transform, false);
			shown.localPosition = hooks[k];
			onSurface.Add(shown.gameObject);
		}
	}

	/// <summary>
	/// Lights the lamp's lights, or puts them out.
	/// </summary>
	public static void RefreshLamp(GameObject lamp, bool on)
	{
		foreach (Light light in lamp.GetComponentsInChildren<Light>(true))
		{
			light.enabled = on;
		}
	}
}
