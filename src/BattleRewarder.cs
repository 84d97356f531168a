using System.Collections.Generic;

/// <summary>
/// Pays out a won battle: gummies for each opponent beaten (counted as earned), and XP for each of the player's ooblets that
/// danced.
/// </summary>
public static class BattleRewarder
{
	public static TextObject wonHeader;
	public static TextObject gummiesEarned;

	public static void LocalizeStrings()
	{
		wonHeader = TextObject.Create("UI_Battle/wonHeader", "You won!");
		gummiesEarned = TextObject.Create("UI_Battle/gummiesEarned", "+{0} gummies");
	}

	public static void GiveRewards(BattlePlan plan, List<MoveInBattle> hand)
	{
		int opponents = plan == null ? 0 : plan.opponents.Count;
		int gummies = opponents * BattleLibrary.Get().gummiesPerOpponent;
		ManagerSingleton<InventoryManager>.I().money += gummies;
		ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.moneyEarned, gummies);
		List<OobletStats> danced = new List<OobletStats>();
		for (int i = 0; i < hand.Count; i++)
		{
			if (hand[i].ooblet != null && !danced.Contains(hand[i].ooblet))
				danced.Add(hand[i].ooblet);
		}
		for (int i = 0; i < danced.Count; i++)
		{
			OobletStats o = danced[i];
			o.XP += 10 * (opponents + 1);
			int target = o.oobletType.XPTargetForNextMobletLevel(o.level);
			while (o.XP >= target)
			{
				o.XP -= target;
				o.level++;
				target = o.oobletType.XPTargetForNextMobletLevel(o.level);
			}
		}
	}
}
