using UnityEngine;

/// <summary>
/// A building that stands on the farm, found in DataLibrary.farmBuildings by its asset name.
/// </summary>
public class FarmBuilding : ScriptableObject
{
}
