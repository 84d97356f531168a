/// <summary>
/// The standings of a tournament; it holds their texts (TextLibrary builds them).
/// </summary>
public class UI_TournamentLedger : UI_Panel
{
	public static TextObject ledgerHeader;
	public static TextObject winsLabel;

	public static void LocalizeStrings()
	{
		ledgerHeader = TextObject.Create("UI_Tournament/ledgerHeader", "Tournament standings");
		winsLabel = TextObject.Create("UI_Tournament/wins", "{0} wins");
	}
}
