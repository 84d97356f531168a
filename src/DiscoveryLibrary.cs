using UnityEngine;

/// <summary>
/// A set of things the player can discover, held in DataLibrary.discoveryLibraries. Nothing in the code reads one
/// yet.
/// </summary>
public class DiscoveryLibrary : ScriptableObject
{
}
