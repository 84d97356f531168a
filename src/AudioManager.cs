using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the game's sound effects: each on its own audio source, in 2D or at a place in the world, removed when
/// the clip is over. The mixer holds the player's volume settings.
/// </summary>
public class AudioManager : ServiceSingleton<AudioManager>
{
	public AudioMixer audioMixer;

	/// <summary>
	/// A volume of 0..1 as mixer decibels (0 is -80 dB, silence).
	/// </summary>
	public static float LogScaledVol(float volume)
	{
		if (volume <= 0.0001f)
			return -80f;
		return 20f * (float)System.Math.Log10(volume);
	}

	public AudioSource Play2D(AudioClip clip, float volume = 1f, float pitch = 1f)
	{
		return PlayAt(clip, volume, pitch, 0f, transform.position);
	}

	public AudioSource Play3D(AudioClip clip, Vector3 position)
	{
		return PlayAt(clip, 1f, 1f, 1f, position);
	}

	public void PlaySequence(AudioSequence sequence)
	{
		if (sequence == null || sequence.chain == null)
			return;
		for (int i = 0; i < sequence.chain.Length; i++)
			Play2D(sequence.chain[i], sequence.volumeMultiplierForChain, sequence.pitchMultiplierForChain);
	}

	public void PlaySequence3D(AudioSequence sequence, Vector3 position)
	{
		if (sequence == null || sequence.chain == null)
			return;
		for (int i = 0; i < sequence.chain.Length; i++)
		{
			AudioSource s = Play3D(sequence.chain[i], position);
			if (s == null)
				continue;
			s.volume = sequence.volumeMultiplierForChain;
			s.pitch = sequence.pitchMultiplierForChain;
		}
	}

	AudioSource PlayAt(AudioClip clip, float volume, float pitch, float spatialBlend, Vector3 position)
	{
		if (clip == null)
			return null;
		GameObject go = new GameObject("sound: " + clip.name);
		go.transform.SetParent(transform, false);
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.spatialBlend = spatialBlend;
		source.Play();
		Destroy(go, clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)));
		return source;
	}
}
