using UnityEngine;

/// <summary>
/// The UI's settings: the panel tweens that code picks, the order of the grumboire's pages and the UI's layer.
/// Loaded from Resources "UILibrary".
/// </summary>
public class UILibrary : ScriptableObject
{
	public enum GrumboirePage { main, friends, inventory, badges, almanac, ooblets, unused2, unused, followBaby }

	public enum OobnetWebpage { home, furniture, clothes, groceries, plennys, petition }

	public UIPanelTween emptyTween;
	/// <summary>
	/// Page turns: [0] forward, [2] back.
	/// </summary>
	public UIPanelTween[] slidingTweens;
	public UIPanelTween oobnetPetitionTween;

	/// <summary>
	/// The grumboire's pages in the order they are paged through.
	/// </summary>
	public GrumboirePage[] grumboirePages;

	public LayerMask uiLayer;

	static UILibrary loaded;

	public static UILibrary Get()
	{
		if (loaded == null)
		{
			loaded = Resources.Load<UILibrary>("UILibrary");
		}
		return loaded;
	}

	/// <summary>
	/// The page dir steps (1 forward, -1 back) from current in grumboirePages, wrapping round.
	/// </summary>
	public GrumboirePage GetNext(GrumboirePage current, int dir)
	{
		int index = System.Array.IndexOf(grumboirePages, current);
		if (index < 0 || grumboirePages.Length == 0)
		{
			return current;
		}
		int count = grumboirePages.Length;
		return grumboirePages[((index + dir) % count + count) % count];
	}
}
