using UnityEngine;

/// <summary>
/// A loose thing in the world the player can pick up and throw; it holds the texts of its prompts, which TextLibrary
/// builds.
/// </summary>
public class NewPhysicsPickup : MonoBehaviour
{
	public static TextObject pickUp;
	public static TextObject throwIt;

	public static void LocalizeStrings()
	{
		pickUp = TextObject.Create("NewPhysicsPickup/pickUp", "Pick up");
		throwIt = TextObject.Create("NewPhysicsPickup/throw", "Throw");
	}
}
