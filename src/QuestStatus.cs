using System;

/// <summary>
/// A quest the player has: its own copy of the steps (daily challenges customise theirs) and the progress on
/// each. Tests as a bool: null is false.
/// </summary>
[Serializable]
public class QuestStatus
{
	public QuestData data;
	public NPCName npc;
	public SubQuest[] subQuests = new SubQuest[0];
	public int[] progress = new int[0];
	public string findOobSpot;
	public OobletSpecies findOobSpecies;

	public QuestStatus() { }

	public QuestStatus(QuestData questData)
	{
		data = questData;
		npc = questData.giver;
		SetSubQuests(questData.subQuests);
	}

	public void SetSubQuests(SubQuest[] steps)
	{
		subQuests = new SubQuest[steps.Length];
		for (int i = 0; i < steps.Length; i++)
			subQuests[i] = steps[i].Clone();
		progress = new int[steps.Length];
	}

	public static implicit operator bool(QuestStatus q)
	{
		return (object)q != null;
	}

	public SubQuest[] SubQuests()
	{
		return subQuests;
	}

	public bool SubQuestIsComplete(int index)
	{
		return progress[index] >= subQuests[index].amount;
	}

	public SubQuest FirstIncompleteSubQuest()
	{
		for (int i = 0; i < subQuests.Length; i++)
		{
			if (!SubQuestIsComplete(i))
				return subQuests[i];
		}
		return null;
	}

	/// <summary>
	/// Moves on the steps that count this action (the specific ones only for their item, crop or NPC).
	/// </summary>
	public void ActionLogged(Stats.ActionType action, int number, CollectableItem item, int details)
	{
		for (int i = 0; i < subQuests.Length; i++)
		{
			SubQuest sq = subQuests[i];
			if (sq.type != SubQuest.SubQuestType.statAction || sq.statActionIfApplicable != action) continue;
			if (action == Stats.ActionType.craftItem_specific && sq.item != null && sq.item != item) continue;
			if (action == Stats.ActionType.plantedSeed_specific && (int)sq.cropTag != details) continue;
			if (action == Stats.ActionType.talkedToNPC_specific && sq.npcTag != default(NPCName) && (int)sq.npcTag != details) continue;
			progress[i] = Math.Min(sq.amount, progress[i] + number);
		}
	}
}
