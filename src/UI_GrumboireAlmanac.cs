using UnityEngine;

/// <summary>
/// The journal's almanac page: every species the player can meet, and the general info of the one chosen.
/// </summary>
public class UI_GrumboireAlmanac : UI_Panel, IRecordInstance, IGrumboirePage
{
	public static UI_GrumboireAlmanac instance;

	public UI_G_Almanac_OobletList oobletList;
	public ListBehaviourHandler infoList;
	public OobletSpecies shownSpecies;

	public void RecordInstance()
	{
		instance = this;
	}

	public UILibrary.GrumboirePage PageOfGrumboire()
	{
		return UILibrary.GrumboirePage.almanac;
	}

	public void Init()
	{
		oobletList.Init();
		oobletList.list.selectDelegate += SelectSpecies;
		infoList.renderDelegate += RenderInfo;
		if (oobletList.species.Count > 0)
			Show(oobletList.species[0]);
	}

	void SelectSpecies(int index, Transform root)
	{
		Show(oobletList.species[index]);
	}

	void Show(OobletSpecies s)
	{
		shownSpecies = s;
		// An unseen species shows no info.
		infoList.FillList(Stats.LoggedOoblet.OobletWasSeen(s) ? 3 : 0);
	}

	void RenderInfo(int index, Transform root)
	{
		UI_G_Almanac_OobletInfo.RenderGeneralInfo(OobletSpeciesData.Get(shownSpecies), index, root);
	}

	void Update()
	{
		if (opening)
			return;
		GrumboireTabs.PageInput(this, UILibrary.GrumboirePage.almanac);
	}
}
