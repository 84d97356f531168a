using UnityEngine;

/// <summary>
/// A door the player goes through to another scene; the game names only its text (TextLibrary builds it).
/// </summary>
public class DoorOpener_Player : MonoBehaviour
{
	public static TextObject enter;

	public static void LocalizeStrings()
	{
		enter = TextObject.Create("DoorOpener_Player/enter", "Enter");
	}
}
