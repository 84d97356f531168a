using UnityEngine;

/// <summary>
/// The SceneInfo of every scene (DataLibrary.sceneData).
/// </summary>
public class SceneDataLibrary : ScriptableObject
{
	public enum GrowthPreset
	{
		none,
		mamooniaCactus,
	}

	public SceneInfo[] scenes;

	public static SceneDataLibrary Get()
	{
		DataLibrary lib = DataLibrary.Get();
		return lib == null ? null : lib.sceneData;
	}

	public SceneInfo GetSceneInfo(SceneTag tag)
	{
		if (scenes == null)
			return null;
		for (int i = 0; i < scenes.Length; i++)
			if (scenes[i] != null && scenes[i].scene == tag)
				return scenes[i];
		return null;
	}

	/// <summary>
	/// A scene kept only for old saves; not offered for travel.
	/// </summary>
	public static bool IsLegacyScene(SceneTag tag)
	{
		SceneInfo info = SceneInfo.Get(tag);
		return info != null && info.legacy;
	}

	/// <summary>
	/// Precision (grid) farming is possible in a farmable scene.
	/// </summary>
	public bool PrecisionNow()
	{
		if (!ServiceSingleton<GameManager>.instance)
			return false;
		return SceneInfo.IsFarmableScene(ServiceSingleton<GameManager>.instance.WhatSceneAreWeIn());
	}
}
