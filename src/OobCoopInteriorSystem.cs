using System.Collections.Generic;
using TileStuff;
using UnityEngine;

/// <summary>
/// Inside an oobcoop: the ooblets assigned to it stand at its hooks while the coop panel is open.
/// </summary>
public class OobCoopInteriorSystem : MonoBehaviour
{
	public TileObject_Furniture coop;
	public Transform[] oobletHooks = new Transform[0];

	List<GameObject> bodies = new List<GameObject>();

	/// <summary>
	/// Shows the coop's ooblets anew, and records the coop on each of them (OobletStats.MyCoop).
	/// </summary>
	public void Refresh()
	{
		Clear();
		if (coop == null || coop.oobcoop_assignedOoblets == null)
			return;
		OobletStats[] assigned = coop.oobcoop_assignedOoblets;
		for (int i = 0; i < assigned.Length; i++)
		{
			OobletStats o = assigned[i];
			if (o == null)
				continue;
			o.cached_coop = coop;
			if (i >= oobletHooks.Length || oobletHooks[i] == null || o.oobletType == null)
				continue;
			// A copy stands here, so the ooblet's own body (if it has one) stays where it is.
			OobletStats copy = o.Clone();
			GameObject go = copy.oobletType.SpawnOoblet(copy, oobletHooks[i].position, oobletHooks[i].rotation);
			go.transform.SetParent(oobletHooks[i], true);
			bodies.Add(go);
		}
	}

	/// <summary>
	/// The visit ends: the ooblets shown here go.
	/// </summary>
	public void EndOobCoop()
	{
		Clear();
	}

	void Clear()
	{
		for (int i = 0; i < bodies.Count; i++)
		{
			if (bodies[i] != null)
				Destroy(bodies[i]);
		}
		bodies.Clear();
	}
}
