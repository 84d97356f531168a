using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The almanac's list of species, seen ones named and unseen ones shown as "?", in habitat order.
/// </summary>
public class UI_G_Almanac_OobletList : MonoBehaviour
{
	public ListBehaviourHandler list;
	public List<OobletSpecies> species = new List<OobletSpecies>();

	/// <summary>
	/// Sorts species by their habitat; an ooblet without species data goes last.
	/// </summary>
	public static int GetBiomeValue(OobletStats oob)
	{
		if (oob == null || oob.oobletType == null)
			return int.MaxValue;
		return (int)oob.oobletType.biome;
	}

	public void Init()
	{
		List<OobletSpecies> all = OobletLibrary.Get().AppropriateOoblets();
		all.Sort((a, b) => GetBiomeValue(OobletLibrary.Get().GetOobletType(a)).CompareTo(GetBiomeValue(OobletLibrary.Get().GetOobletType(b))));
		species = all;
		list.renderDelegate += RenderSpecies;
		list.FillList(species.Count);
	}

	void RenderSpecies(int index, Transform root)
	{
		OobletSpecies s = species[index];
		bool seen = Stats.LoggedOoblet.OobletWasSeen(s);
		OobletSpeciesData data = OobletSpeciesData.Get(s);
		root.GetComponentInChildren<ContainedText>(true).SetText(seen && data != null ? data.visualName_obj : "?");
	}
}
