using System;
using UnityEngine;

/// <summary>
/// What the game knows of one scene (held by SceneDataLibrary): its name, where it is on the town map, whether it
/// is a shop or can be farmed, its biome, its entrances and the spots where things grow.
/// </summary>
public class SceneInfo : ScriptableObject
{
	[Serializable]
	public class GrowthHook
	{
		public Vector3 position;
		public SceneDataLibrary.GrowthPreset newType;
	}

	[Serializable]
	public class EntranceHook
	{
		public SceneTag to;
		public Vector3 position;
	}

	public SceneTag scene;
	public string sceneVisualName_obj;
	public Vector3 positionOnMap;
	public bool isShop;
	public bool farmable;
	public bool legacy;
	public Biome biome;
	public EntranceHook[] entrances;
	public GrowthHook[] growthHooks;

	public static SceneInfo Get(SceneTag tag)
	{
		SceneDataLibrary lib = SceneDataLibrary.Get();
		return lib == null ? null : lib.GetSceneInfo(tag);
	}

	/// <summary>
	/// The info of the scene the game is in; null while a scene is loading or when it has none.
	/// </summary>
	public static SceneInfo Current()
	{
		if (!ServiceSingleton<GameManager>.instance || ServiceSingleton<GameManager>.instance.loadingScene)
			return null;
		return Get(ServiceSingleton<GameManager>.instance.WhatSceneAreWeIn());
	}

	public static bool IsFarmableScene(SceneTag tag)
	{
		SceneInfo info = Get(tag);
		return info != null && info.farmable;
	}

	/// <summary>
	/// The name of the first scene of that biome.
	/// </summary>
	public static string BiomeName(Biome b)
	{
		SceneDataLibrary lib = SceneDataLibrary.Get();
		if (lib != null && lib.scenes != null)
		{
			for (int i = 0; i < lib.scenes.Length; i++)
				if (lib.scenes[i] != null && lib.scenes[i].biome == b)
					return lib.scenes[i].sceneVisualName_obj;
		}
		return b.ToString();
	}

	/// <summary>
	/// The entrance that leads to the given scene; the first entrance when none does.
	/// </summary>
	public EntranceHook GetEntranceHookTo(SceneTag to)
	{
		if (entrances == null || entrances.Length == 0)
			return null;
		for (int i = 0; i < entrances.Length; i++)
			if (entrances[i].to == to)
				return entrances[i];
		return entrances[0];
	}
}
