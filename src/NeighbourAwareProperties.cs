using UnityEngine;

/// <summary>
/// A look for a placed piece that joins up with its neighbours (DataLibrary.neighbourPatterns).
/// </summary>
public class NeighbourAwareProperties : ScriptableObject
{
}
