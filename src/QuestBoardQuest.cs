using System;
using UnityEngine;

/// <summary>
/// A delivery order on the Plennys board (or the Plennys Plus board): items wanted, and the gummies paid for them.
/// </summary>
[Serializable]
public class QuestBoardQuest
{
	public CollectableItem[] wanted_itm = new CollectableItem[0];
	public int[] wanted_amt = new int[0];
	public int payment;
	public string orderFrom;
	public int orderTier;
	public bool accepted;

	static System.Collections.Generic.List<QuestBoardQuest> Board(bool plennysPlus)
	{
		WorldManager wm = ManagerSingleton<WorldManager>.I();
		return plennysPlus ? wm.plentysPlusQuests : wm.questBoardQuests;
	}

	/// <summary>
	/// The board holds as many orders as can be accepted: the missing ones are made, each for a few of a dish (a
	/// recipe's output) that a townsperson wants, paid at the order's tier.
	/// </summary>
	public static void FillBoard(bool plennysPlus)
	{
		System.Collections.Generic.List<QuestBoardQuest> board = Board(plennysPlus);
		CraftingRecipe[] recipes = ItemLibrary.Get().allRecipes;
		System.Collections.Generic.List<NPCName> from = NPCLibrary.Get().GetBefriendableNPCs(false);
		float[] tiers = plennysPlus ? QuestLibrary.Get().plennysPlusTierPrecentages : QuestLibrary.Get().plennysTierPrecentages;
		int max = new QuestBoardQuest().MaxQuestAmt(plennysPlus);
		while (board.Count < max)
		{
			QuestBoardQuest q = new QuestBoardQuest();
			q.orderTier = UnityEngine.Random.Range(0, tiers.Length);
			q.wanted_itm = new CollectableItem[] { recipes[UnityEngine.Random.Range(0, recipes.Length)].outItem.itm };
			q.wanted_amt = new int[] { UnityEngine.Random.Range(1, 4) };
			q.payment = Mathf.RoundToInt(q.wanted_itm[0].GotsaplopPrice(q.orderTier, plennysPlus) * q.wanted_amt[0]);
			q.orderFrom = StaticNPCData.Get(from[UnityEngine.Random.Range(0, from.Count)]).npcName_obj;
			board.Add(q);
		}
	}

	public bool CanBeFulfilled()
	{
		for (int i = 0; i < wanted_itm.Length; i++)
		{
			if (!InventoryManager.PlayerInv().HasItem(wanted_itm[i], wanted_amt[i]))
				return false;
		}
		return true;
	}

	public int MaxQuestAmt(bool plennysPlus)
	{
		QuestLibrary lib = QuestLibrary.Get();
		int tier = ManagerSingleton<WorldManager>.I().questBoardTier;
		if (plennysPlus)
			return lib.plennysPlusAcceptQuestStartNum + tier * lib.plennysPlusAcceptQuestPerTier;
		return lib.plennysAcceptQuestStartNum + tier * lib.plennysAcceptQuestPerTier;
	}

	/// <summary>
	/// Another order can be taken while fewer than the board's maximum are accepted.
	/// </summary>
	public bool CanBeAccepted(bool plennysPlus)
	{
		int acceptedCount = 0;
		foreach (QuestBoardQuest q in Board(plennysPlus))
		{
			if (q.accepted) acceptedCount++;
		}
		return acceptedCount < MaxQuestAmt(plennysPlus);
	}

	public void Accept()
	{
		accepted = true;
	}

	/// <summary>
	/// Hands the items over, is paid, and leaves the board.
	/// </summary>
	public void Complete(bool plennysPlus)
	{
		if (!CanBeFulfilled()) return;
		for (int i = 0; i < wanted_itm.Length; i++)
			InventoryManager.PlayerInv().ConsumeThis(wanted_itm[i], wanted_amt[i]);
		ManagerSingleton<InventoryManager>.I().money += payment;
		ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.moneyEarned, payment);
		Board(plennysPlus).Remove(this);
	}

	public void Decline(bool plennysPlus)
	{
		Board(plennysPlus).Remove(this);
	}

	public void Cancel(bool plennysPlus)
	{
		accepted = false;
		Board(plennysPlus).Remove(this);
	}
}
