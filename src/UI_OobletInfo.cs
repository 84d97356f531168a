/*
 * Panel about a figurine's ooblet: Go keeps the figurine, writes its rarity and species name into
 * the header (the enum's own name when the species has no data entry), and fills three rows that
 * RenderInfo draws from that figurine's species data; a null figurine closes the panel instead.
 * While the panel is neither opening nor closing, the cancel button closes it.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// About the ooblet a figurine shows: its species, rarity and general info.
/// </summary>
public class UI_OobletInfo : UI_Panel, IRecordInstance
{
	public static UI_OobletInfo instance;

	public TMP_Text header;
	public ListBehaviourHandler infoList;
	public FigurineItem figurine;

	public void RecordInstance()
	{
		instance = this;
	}

	public void Go(FigurineItem fig)
	{
		figurine = fig;
		if (fig == null)
		{
			BeginClose();
			return;
		}
		OobletSpeciesData data = OobletSpeciesData.Get(fig.species);
		if (header != null)
			header.text = fig.rar.ToString() + " " + (data != null ? data.visualName_obj : fig.species.ToString());
		infoList.renderDelegate += RenderInfo;
		infoList.FillList(3);
	}

	void RenderInfo(int index, Transform root)
	{
		UI_G_Almanac_OobletInfo.RenderGeneralInfo(OobletSpeciesData.Get(figurine.species), index, root);
	}

	void Update()
	{
		if (closing || opening)
			return;
		InputController.GetInputObjects(out InputController ic, out Rewired.Player p);
		if (ic.CancelBtn(p))
			BeginClose();
	}
}
