using System;

/// <summary>
/// One step of a quest: what is wanted and how many times.
/// </summary>
[Serializable]
public class SubQuest
{
	public enum SubQuestType
	{
		statAction,
		findOoblet,
	}

	public SubQuestType type;
	public string description;
	public int amount = 1;
	public Stats.ActionType statActionIfApplicable;
	public CollectableItem item;
	public WorldItemManager.CropTag cropTag;
	public NPCName npcTag;
	public OobletSpecies oobletTag;
	public bool randomSpot;

	public SubQuest Clone()
	{
		return (SubQuest)MemberwiseClone();
	}
}
