using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The object in each game scene that knows its entrances and areas.
/// </summary>
public class SceneData : MonoBehaviour
{
	public static SceneData instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	/// <summary>
	/// The entrance that connects to the given scene; notApplicable gives the scene's first (main) entrance.
	/// </summary>
	public SceneEntrance GetSceneConnection(SceneTag to)
	{
		SceneEntrance[] all = FindObjectsOfType<SceneEntrance>();
		if (all.Length == 0)
			return null;
		if (to == SceneTag.notApplicable)
			return all[0];
		for (int i = 0; i < all.Length; i++)
			if (all[i].connectsTo == to)
				return all[i];
		return null;
	}

	/// <summary>
	/// An area is made of circles: each child of the area is one, its x scale the diameter.
	/// </summary>
	public static NumberLibrary.Radius[] GetRadii(Transform area)
	{
		List<NumberLibrary.Radius> radii = new List<NumberLibrary.Radius>();
		if (area == null)
			return radii.ToArray();
		for (int i = 0; i < area.childCount; i++)
		{
			Transform c = area.GetChild(i);
			radii.Add(new NumberLibrary.Radius(c.position, c.lossyScale.x * 0.5f));
		}
		return radii.ToArray();
	}
}
