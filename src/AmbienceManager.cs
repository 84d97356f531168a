using UnityEngine;

/// <summary>
/// Plays the looping sound of the place the player is in, by day or by night.
/// </summary>
public class AmbienceManager : ManagerSingleton<AmbienceManager>
{
	public AudioSource source;
	public AudioLibrary.AmbientAudioProperties current;
	public bool night;

	void Awake()
	{
		SingletonBehaviour();
	}

	protected override void Init()
	{
		if (source == null)
			source = gameObject.AddComponent<AudioSource>();
		source.loop = true;
	}

	public void PlayAmbience(AudioLibrary.AmbientAudioProperties ambience)
	{
		current = ambience;
		AudioClip clip = ambience == null ? null : (night && ambience.nightAmbience != null ? ambience.nightAmbience : ambience.dayAmbience);
		if (source.clip == clip)
			return;
		source.Stop();
		source.clip = clip;
		if (clip != null)
			source.Play();
	}

	/// <summary>
	/// The ambience of the current scene, for the time of day.
	/// </summary>
	public void PlayAppropriateAmbience(bool isNight)
	{
		night = isNight;
		SceneTag scene = ServiceSingleton<GameManager>.I().WhatSceneAreWeIn();
		PlayAmbience(AudioLibrary.Get().GetAmbienceFor(scene.ToString()));
	}
}
