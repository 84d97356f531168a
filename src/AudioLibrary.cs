using System;
using UnityEngine;

/// <summary>
/// The game's sound effects (Resources "AudioLibrary"), and the ambience and music of each scene.
/// </summary>
public class AudioLibrary : ScriptableObject
{
	public enum AmbienceTag
	{
		none,
		ocean,
		town,
		forest,
	}

	/// <summary>
	/// The sound of a place: the ambience by day and by night, and the music that may play there.
	/// </summary>
	[Serializable]
	public class AmbientAudioProperties
	{
		public string sceneName;
		public AmbienceTag tag;
		public AudioClip dayAmbience;
		public AudioClip nightAmbience;
		public MusicTag[] music;

		public static AmbientAudioProperties AmbienceFromTag(AmbienceTag tag)
		{
			AmbientAudioProperties[] all = Get().ambiences;
			for (int i = 0; i < all.Length; i++)
				if (all[i].tag == tag)
					return all[i];
			return null;
		}

		/// <summary>
		/// One of the place's pieces of music, picked at random on arriving.
		/// </summary>
		public MusicTag RandomMusicBecauseSceneChanged()
		{
			if (music == null || music.Length == 0)
				return null;
			return music[UnityEngine.Random.Range(0, music.Length)];
		}
	}

	public AmbientAudioProperties[] ambiences;

	public AudioClip woosh;
	public GameObject sparkleSound;
	public AudioSequence genericAlert;
	public AudioSequence genericAlert2;
	public AudioSequence genericErrorTip;
	public AudioSequence errorSound;
	public AudioSequence grumboireOpenSound;
	public AudioSequence grumboireCloseSound;
	public AudioSequence grumboirePageTurnSound;
	public AudioSequence mailLetterOpenSound;
	public AudioSequence mailLetterCloseSound;
	public AudioSequence harvest;
	public AudioSequence harvestWeed;
	public AudioSequence playerXP;
	public AudioSequence repeatActionSound;
	public AudioSequence rockA;
	public AudioSequence rockB;
	public AudioSequence snapBranchA;
	public AudioSequence snapBranchB;
	public AudioSequence reconstitoot;
	public AudioSequence reconstitootAddItemSound;
	public AudioSequence reconstitootFinishSound;
	public AudioSequence reconstitootRunningSound;
	public AudioSequence scanner;
	public AudioSequence scanComplete;
	public AudioSequence towerFlipSwitch;
	public AudioSequence drum;
	public AudioSequence maraca;

	static AudioLibrary instance;

	public static AudioLibrary Get()
	{
		if (instance == null)
			instance = Resources.Load<AudioLibrary>("AudioLibrary");
		return instance;
	}

	/// <summary>
	/// The sound of the named scene; the first entry when the scene has none of its own.
	/// </summary>
	public AmbientAudioProperties GetAmbienceFor(string sceneName)
	{
		for (int i = 0; i < ambiences.Length; i++)
			if (ambiences[i].sceneName == sceneName)
				return ambiences[i];
		return ambiences.Length > 0 ? ambiences[0] : null;
	}
}
