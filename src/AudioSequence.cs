using UnityEngine;

/// <summary>
/// A sound effect made of clips (the chain) played together, with its volume and pitch; PlayRandom plays one
/// of them instead.
/// </summary>
public class AudioSequence : ScriptableObject
{
	public AudioClip[] chain;
	public float volumeMultiplierForChain = 1f;
	public float pitchMultiplierForChain = 1f;

	public void Play()
	{
		ServiceSingleton<AudioManager>.I().PlaySequence(this);
	}

	public void PlayRandom()
	{
		if (chain == null || chain.Length == 0)
			return;
		ServiceSingleton<AudioManager>.I().Play2D(chain[Random.Range(0, chain.Length)], volumeMultiplierForChain, pitchMultiplierForChain);
	}
}
