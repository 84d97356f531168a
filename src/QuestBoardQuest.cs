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
