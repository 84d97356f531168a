/// <summary>
/// An NPC challenges the player to a dance battle. Only its texts are reached from the game's code so far.
/// </summary>
public class UI_OobletChallengePopup2 : UI_Panel
{
	public static TextObject challengeText;
	public static TextObject acceptLabel;
	public static TextObject declineLabel;

	public static void LocalizeStrings()
	{
		challengeText = TextObject.Create("UI_Battle/challengeText", "{0} challenges you to a dance battle!");
		acceptLabel = TextObject.Create("UI_Battle/accept", "let's dance");
		declineLabel = TextObject.Create("UI_Battle/decline", "not now");
	}
}
