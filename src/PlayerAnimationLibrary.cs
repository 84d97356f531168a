using UnityEngine;

/// <summary>
/// The names of the player's animations (DataLibrary.playerAnimationLibrary): the idles that code sets, and the
/// clips of actions.
/// </summary>
public class PlayerAnimationLibrary : ScriptableObject
{
	public string[] playerIdles;
	public string snapBranch;
	public string pickupTrashAnimation;

	public static PlayerAnimationLibrary Get()
	{
		return DataLibrary.Get().playerAnimationLibrary;
	}
}
