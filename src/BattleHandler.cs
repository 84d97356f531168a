using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a dance battle: each turn the player has some beats to spend on the moves in their hand; each move
/// scores its power and keeps its ooblet busy for its turns; then the opponents score. First to the target wins.
/// </summary>
public class BattleHandler : ManagerSingleton<BattleHandler>
{
	public enum BattleState
	{
		notInBattle,
		playerChooseMove,
		opponentTurn,
		battleOver
	}

	public BattleState battleState_new = BattleState.notInBattle;

	public int beatsPerTurn = 3;
	public int pointsToWin = 30;

	public BattlePlan plan;
	public List<MoveInBattle> hand = new List<MoveInBattle>();
	public MoveInBattle chosenMove;
	public int beatsLeft;
	public int playerPoints;
	public int opponentPoints;
	public bool playerWon;

	Dictionary<OobletStats, int> busyTurns = new Dictionary<OobletStats, int>();

	public static bool currentlyInBattle
	{
		get { return HasInstance && instance.battleState_new != BattleState.notInBattle; }
	}

	public static bool StateIsNot(BattleState s)
	{
		return !HasInstance || instance.battleState_new != s;
	}

	/// <summary>
	/// The battle starts with the player's following ooblets against the plan's opponents; the hand holds
	/// every unlocked move of theirs.
	/// </summary>
	public void BeginBattle(BattlePlan p)
	{
		plan = p;
		hand.Clear();
		busyTurns.Clear();
		chosenMove = null;
		playerPoints = 0;
		opponentPoints = 0;
		playerWon = false;
		ManagerSingleton<OobletManager>.I().playerCancelledBattle = false;
		List<PlayerOoblet> mine = ManagerSingleton<OobletManager>.I().playerOoblets;
		List<OobletController> dancers = new List<OobletController>();
		for (int i = 0; i < mine.Count; i++)
		{
			OobletStats s = mine[i] == null ? null : mine[i].stats;
			if (s == null || s.status != OobletStats.Status.following || s.moveSet == null || s.moveSet.moves == null)
				continue;
			if (s.OC() != null)
				dancers.Add(s.OC());
			for (int m = 0; m < s.moveSet.moves.Length; m++)
			{
				OobletStats.MoveSlot slot = s.moveSet.moves[m];
				if (slot != null && slot.hasBeenUnlocked && slot.moveObj != null)
					hand.Add(new MoveInBattle(slot.moveObj, s.level - 1, s));
			}
		}
		beatsLeft = beatsPerTurn;
		battleState_new = BattleState.playerChooseMove;
		// The arena's lights follow the dancing ooblets.
		DiscoLightSystem arena = DiscoLightSystem.BattleArena();
		if (arena != null)
			arena.FocusOnThese(dancers.ToArray());
	}

	public void ChosenCardChanged()
	{
		chosenMove = BattleCardInHand.selectedCard == null ? null : BattleCardInHand.selectedCard.move;
	}

	public bool IsBusy(OobletStats ooblet)
	{
		int turns;
		return ooblet != null && busyTurns.TryGetValue(ooblet, out turns) && turns > 0;
	}

	/// <summary>
	/// Performs the move if it can be: its beats are spent and its power scored.
	/// </summary>
	public bool PerformMove(MoveInBattle m)
	{
		if (battleState_new != BattleState.playerChooseMove || m == null || !m.CanBePerformed())
			return false;
		BattleMove_New.MoveLevel l = m.move.GetLvl(m.level);
		beatsLeft -= l.ap;
		playerPoints += l.power;
		if (m.ooblet != null && l.turns > 0)
			busyTurns[m.ooblet] = l.turns;
		if (m.move.cardType == BattleMove_New.CardType.oneTimeUseGeneric)
			hand.Remove(m);
		ManagerSingleton<Stats.Statistics>.I().battleMovesUsedToday.Add(m.move);
		if (playerPoints >= pointsToWin)
			EndBattle(true);
		return true;
	}

	/// <summary>
	/// The player's turn ends: each opponent dances its first unlocked move, the busy ooblets rest a turn, and the
	/// player has their beats again. The opponents win once they reach the target.
	/// </summary>
	public void EndTurn()
	{
		if (battleState_new != BattleState.playerChooseMove)
			return;
		battleState_new = BattleState.opponentTurn;
		for (int i = 0; plan != null && i < plan.opponents.Count; i++)
		{
			OobletStats o = plan.opponents[i];
			OobletStats.MoveSlot slot = System.Array.Find(o.moveSet.moves, x => x != null && x.hasBeenUnlocked && x.moveObj != null);
			if (slot != null)
				opponentPoints += slot.moveObj.GetLvl(o.level - 1).power;
		}
		if (opponentPoints >= pointsToWin)
		{
			EndBattle(false);
			return;
		}
		foreach (OobletStats o in new List<OobletStats>(busyTurns.Keys))
			busyTurns[o]--;
		beatsLeft = beatsPerTurn;
		battleState_new = BattleState.playerChooseMove;
	}

	/// <summary>
	/// The player runs from the battle, which is lost.
	/// </summary>
	public void Flee()
	{
		if (battleState_new == BattleState.playerChooseMove)
			EndBattle(false);
	}

	public void EndBattle(bool won)
	{
		playerWon = won;
		battleState_new = BattleState.battleOver;
		DiscoLightSystem arena = DiscoLightSystem.BattleArena();
		if (arena != null)
			arena.FocusOnNothing();
		if (won)
		{
			ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.winBattle);
			BattleRewarder.GiveRewards(plan, hand);
		}
		if (plan != null && plan.battleType == BattlePlan.BattleType.ochServer && UI_SecurityServer.instance != null)
			UI_SecurityServer.instance.Init(won ? UI_SecurityServer.DisplayTypes.win : UI_SecurityServer.DisplayTypes.lose, 1f);
		battleState_new = BattleState.notInBattle;
	}
}
