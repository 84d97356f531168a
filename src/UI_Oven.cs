using UnityEngine;

/// <summary>
/// The cooking panel of an appliance; it holds the panel's texts (TextLibrary builds them).
/// </summary>
public class UI_Oven : UI_Panel
{
	public static TextObject cookHeader;

	public static void LocalizeStrings()
	{
		cookHeader = TextObject.Create("UI_Oven/cookHeader", "What should I cook?");
	}
}
