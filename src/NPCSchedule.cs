using UnityEngine;

/// <summary>
/// Where an NPC is through the day; the game names it as a type only.
/// </summary>
public class NPCSchedule : ScriptableObject
{
}
