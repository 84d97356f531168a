using UnityEngine;

/// <summary>
/// Base of the game's data assets that saves and localisation keys refer to by a fixed UUID.
/// </summary>
public class ReferenceableObject : ScriptableObject
{
	public string referenceUUID;

	/// <summary>
	/// Kept only so old saves still resolve; not offered to the player.
	/// </summary>
	public bool legacyUnusedAsset;
}
