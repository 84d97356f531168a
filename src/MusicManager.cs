using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the music: one track at a time, changed with a fade out and in; a lost battle slows it down.
/// </summary>
public class MusicManager : ManagerSingleton<MusicManager>
{
	public MusicTag currentMusic;
	public AudioSource source;
	public float musicVolume = 1f;
	Coroutine transition;

	public float currentBPM
	{
		get { return currentMusic != null ? currentMusic.bpm : 120f; }
	}

	protected override void Init()
	{
		if (source == null)
			source = gameObject.AddComponent<AudioSource>();
		source.loop = true;
	}

	void Awake()
	{
		SingletonBehaviour();
	}

	public void TransitionToThisMusic(MusicTag music, float fadeOut, float fadeIn, float delay = 0f)
	{
		currentMusic = music;
		TransitionToThisMusic(music != null ? music.clip : null, fadeOut, fadeIn, delay);
	}

	/// <summary>
	/// Fades the playing track out over fadeOut seconds, waits delay, and fades the new one in over fadeIn.
	/// </summary>
	public void TransitionToThisMusic(AudioClip clip, float fadeOut, float fadeIn, float delay = 0f)
	{
		if (transition != null)
			StopCoroutine(transition);
		transition = StartCoroutine(Transition(clip, fadeOut, fadeIn, delay));
	}

	IEnumerator Transition(AudioClip clip, float fadeOut, float fadeIn, float delay)
	{
		yield return Fade(source.volume, 0f, fadeOut);
		source.Stop();
		source.clip = clip;
		source.pitch = 1f;
		if (delay > 0f)
			yield return new WaitForSecondsRealtime(delay);
		if (clip == null)
			yield break;
		source.Play();
		yield return Fade(0f, musicVolume, fadeIn);
		transition = null;
	}

	IEnumerator Fade(float from, float to, float duration)
	{
		float t = 0f;
		while (t < duration)
		{
			t += Time.unscaledDeltaTime;
			source.volume = Mathf.Lerp(from, to, t / duration);
			yield return null;
		}
		source.volume = to;
	}

	/// <summary>
	/// The music winds down to a low pitch over the given seconds, and back up after if restore is set.
	/// </summary>
	public void LostBattlePitchAndMusic(float duration, bool restore)
	{
		StartCoroutine(PitchDown(duration, restore));
	}

	IEnumerator PitchDown(float duration, bool restore)
	{
		float t = 0f;
		while (t < duration)
		{
			t += Time.unscaledDeltaTime;
			source.pitch = Mathf.Lerp(1f, 0.5f, t / duration);
			yield return null;
		}
		if (restore)
			source.pitch = 1f;
	}
}
