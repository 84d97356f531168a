/// <summary>
/// The standings of a tournament. Only its texts are reached from the game's code so far.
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
