using UnityEngine;

/// <summary>
/// The data of the player's buildings (DataLibrary.playerBuildingLibrary).
/// </summary>
public class PlayerBuildingLibrary : ScriptableObject
{
}
