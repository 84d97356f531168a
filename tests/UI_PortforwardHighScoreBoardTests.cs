/*
 * Checks the arcade high-score board: an entry reads "name - score", the score added with true is
 * wrapped in a colour tag, a game with no score reads "null - null", and Cancel closes the board.
 */
using Minigames;
using Xunit;
using static Xunit.Assert;

public class UI_PortforwardHighScoreBoardTests : CleanLogTest
{
	[Fact]
	public void TopScores_PlayersTinted_NullForNone_CancelCloses()
	{
		var scores = ArcadeMinigamesManager.I();
		scores.AddHighScore("arcadeLegsyRunnerA", "Bob", 400, false);
		scores.AddHighScore("arcadeWeave", "Me", 50, true);
		var board = Open<UI_PortforwardHighScoreBoard>();
		Equal("Bob - 400", board.entry_legit.text);
		Equal("<color=#fff0c3>Me - 50</color>", board.entry_weave.text);
		Equal("null - null", board.entry_herder.text);
		True(CancelCloses(board));
	}
}
