using System;
using UnityEngine;

/// <summary>
/// What the game's progress unlocks (DataLibrary.unlockLibrary): the cutscenes of the machines and town projects, and
/// the photos that come with the game and hang on the photo wall from the start.
/// </summary>
public class UnlockLibrary : ScriptableObject
{
	/// <summary>
	/// A photo that comes with the game (Resources/BakedPhotos/uuid); slot is its place on the photo wall, -1 for
	/// none.
	/// </summary>
	[Serializable]
	public class BakedPhotoBoothPhoto
	{
		public string uuid;
		public int slot = -1;
	}

	public CutsceneTemplate reconstitootCustscene;
	public CutsceneTemplate tp_gettingOnBalloon_mamoonia;
	public BakedPhotoBoothPhoto[] bakedPhotos = new BakedPhotoBoothPhoto[0];

	public static UnlockLibrary Get()
	{
		return DataLibrary.Get().unlockLibrary;
	}
}
