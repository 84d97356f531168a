using UnityEngine;

/// <summary>
/// A door the player goes through to another scene, and the text of its prompt (built with TextLibrary's strings).
/// </summary>
public class DoorOpener_Player : MonoBehaviour
{
	public static TextObject enter;

	public static void LocalizeStrings()
	{
		enter = TextObject.Create("DoorOpener_Player/enter", "Enter");
	}
}
