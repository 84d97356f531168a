using UnityEngine;

/// <summary>
/// Where an NPC is through the day (DataLibrary's NPC schedules).
/// </summary>
public class NPCSchedule : ScriptableObject
{
}
