/// <summary>
/// An NPC challenges the player to a dance battle; it holds the challenge's texts (TextLibrary builds them).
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
