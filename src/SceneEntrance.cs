using UnityEngine;

/// <summary>
/// A way in and out of a scene, placed in the scene: it connects to another scene, and holds the point where the
/// player stands on arrival (its child "player", else itself).
/// </summary>
public class SceneEntrance : MonoBehaviour
{
	public SceneTag connectsTo;
	public Transform playerHook;

	public Transform Player()
	{
		if (playerHook == null)
			playerHook = transform.Find("player");
		return playerHook != null ? playerHook : transform;
	}

	/// <summary>
	/// The entrance named customEntrance if there is one, else the one that connects to the scene come from, else
	/// the first.
	/// </summary>
	public static SceneEntrance Find(SceneTag from, string customEntrance)
	{
		SceneEntrance[] all = FindObjectsOfType<SceneEntrance>();
		if (!string.IsNullOrEmpty(customEntrance))
		{
			for (int i = 0; i < all.Length; i++)
				if (all[i].name == customEntrance)
					return all[i];
		}
		for (int i = 0; i < all.Length; i++)
			if (all[i].connectsTo == from)
				return all[i];
		return all.Length > 0 ? all[0] : null;
	}
}
