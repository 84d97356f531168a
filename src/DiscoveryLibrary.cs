using UnityEngine;

/// <summary>
/// A set of things the player can discover, held in DataLibrary.discoveryLibraries.
/// </summary>
public class DiscoveryLibrary : ScriptableObject
{
}
