using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every NPC's static data, and the animations the NPC panels use.
/// </summary>
public class NPCLibrary : ScriptableObject
{
	public StaticNPCData[] npcs = new StaticNPCData[0];
	public AnimationClip tinstleCelebrate;

	public static TextObject notAround;

	public static NPCLibrary Get()
	{
		return DataLibrary.Get().npcLibrary;
	}

	public static void LocalizeStrings()
	{
		notAround = TextObject.Create("NPCs/notAround", "I'm not around right now, come back later - {0}");
	}

	/// <summary>
	/// The NPCs the player can befriend; onlyMet: only those the player has met.
	/// </summary>
	public List<NPCName> GetBefriendableNPCs(bool onlyMet)
	{
		List<NPCName> res = new List<NPCName>();
		for (int i = 0; i < npcs.Length; i++)
		{
			if (npcs[i] == null || !npcs[i].befriendable) continue;
			if (onlyMet && !NPCStatus.Get(npcs[i].npc).met) continue;
			res.Add(npcs[i].npc);
		}
		return res;
	}
}
