using System;
using UnityEngine;

/// <summary>
/// The figurines of every ooblet species and rarity, the printable trinkets, and the figurine
/// groups (shelves whose slots each take one species).
/// </summary>
public class FigurineLibrary : ScriptableObject
{
	static FigurineLibrary loaded;

	public static FigurineLibrary Get()
	{
		if (loaded == null)
		{
			loaded = Resources.Load("FigurineLibrary") as FigurineLibrary;
		}
		return loaded;
	}

	public FigurineItem[] figurines;
	public CollectableItem[] trinkets;
	public CollectableItem[] unlockableTrinkets;
	public FigurineGroupList[] groups;

	/// <summary>
	/// The figurine of a species in a rarity, or null when there is none.
	/// </summary>
	public FigurineItem GetFig(OobletSpecies species, OobletSpeciesData.SpeciesVariation.Rarity rarity)
	{
		foreach (FigurineItem f in figurines)
		{
			if (f != null && f.species == species && f.rar == rarity)
			{
				return f;
			}
		}
		return null;
	}

	/// <summary>
	/// The species each slot of a figurine group takes, and how high each slot's label sits.
	/// </summary>
	[Serializable]
	public class FigurineGroupList
	{
		public OobletSpecies[] species;
		public float[] headerOffsets;

		public bool FigurineMatchesHook(FigurineItem figure, int hook)
		{
			return figure != null && hook >= 0 && hook < species.Length && species[hook] == figure.species;
		}
	}
}
