using UnityEngine;

/// <summary>
/// A piece of music and its tempo.
/// </summary>
public class MusicTag : ScriptableObject
{
	public AudioClip clip;
	public float bpm = 120f;
}
