using UnityEngine;

/// <summary>
/// The wishes the wishy well grants for zowies.
/// </summary>
public class WishiesStore : ScriptableObject
{
	static WishiesStore loaded;

	public static WishiesStore Get()
	{
		if (loaded == null)
		{
			loaded = Resources.Load("WishiesStore") as WishiesStore;
		}
		return loaded;
	}

	public Badges.BadgeLibrary.FlatReward_Sparkles[] wishies;
}
