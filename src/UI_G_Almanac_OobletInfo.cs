using UnityEngine;

/// <summary>
/// The almanac's page of one species: its name and its general info rows.
/// </summary>
public class UI_G_Almanac_OobletInfo : MonoBehaviour
{
	public static TextObject nameRow, habitatRow, noHandsRow, noLegsRow;

	static void LocalizeStrings()
	{
		nameRow = TextObject.Create("UI_Almanac/nameRow", "species: {0}");
		habitatRow = TextObject.Create("UI_Almanac/habitatRow", "habitat: {0}");
		noHandsRow = TextObject.Create("UI_Almanac/noHandsRow", "has no hands");
		noLegsRow = TextObject.Create("UI_Almanac/noLegsRow", "has no legs");
	}

	/// <summary>
	/// Row 0 the species' name, 1 its habitat, 2 its body (hands and legs); other rows are hidden.
	/// </summary>
	public static void RenderGeneralInfo(OobletSpeciesData data, int index, Transform root)
	{
		LocalizeStrings();
		string text = "";
		if (data != null)
		{
			switch (index)
			{
				case 0:
					text = nameRow.ToString(data.visualName_obj);
					break;
				case 1:
					text = habitatRow.ToString(SceneInfo.BiomeName(data.biome));
					break;
				case 2:
					text = data.noHands && data.noLegs ? noHandsRow.ToString() + ", " + noLegsRow.ToString()
						: data.noHands ? noHandsRow.ToString() : data.noLegs ? noLegsRow.ToString() : "";
					break;
			}
		}
		root.gameObject.SetActive(text != "");
		ContainedText ct = root.GetComponentInChildren<ContainedText>(true);
		if (ct != null)
			ct.SetText(text);
	}
}
