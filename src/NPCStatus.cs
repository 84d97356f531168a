using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What is true of an NPC now: where it is, whether the player has met it, its friendship and its hanker.
/// Kept in WorldManager.npcStatuses.
/// </summary>
[Serializable]
public class NPCStatus
{
	public NPCName npc;
	public bool met;
	public int friendshipPoints;
	public SceneTag currentScene;
	/// <summary>
	/// The item the NPC hankers after today, if any.
	/// </summary>
	public CollectableItem hanker;

	[NonSerialized]
	public Transform standPoint;
	[NonSerialized]
	public NPCController npcInScene;

	public static NPCStatus Get(NPCName npc)
	{
		List<NPCStatus> all = ManagerSingleton<WorldManager>.I().npcStatuses;
		for (int i = 0; i < all.Count; i++)
		{
			if (all[i].npc == npc)
				return all[i];
		}
		NPCStatus status = new NPCStatus();
		status.npc = npc;
		all.Add(status);
		return status;
	}
}
