/// <summary>
/// Picks the ooblets that dance in a battle; it holds that choice's texts (TextLibrary builds them).
/// </summary>
public class UI_BattleOobletSelector : UI_Panel
{
	public static TextObject chooseHeader;
	public static TextObject tooMany;

	public static void LocalizeStrings()
	{
		chooseHeader = TextObject.Create("UI_Battle/chooseOoblets", "Choose your dancers");
		tooMany = TextObject.Create("UI_Battle/tooManyOoblets", "You can only bring {0} ooblets!");
	}
}
