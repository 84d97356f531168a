using System;

/// <summary>
/// A move in a battle hand: which move, at what level, whose it is, and the card that shows it.
/// </summary>
[Serializable]
public class MoveInBattle
{
	public BattleMove_New move;
	public int level;
	public OobletStats ooblet;
	[NonSerialized] public BattleCardInHand card;

	public MoveInBattle(BattleMove_New m, int lvl, OobletStats owner)
	{
		move = m;
		level = lvl;
		ooblet = owner;
	}

	public int GetBeatsCost()
	{
		return move.GetLvl(level).ap;
	}

	/// <summary>
	/// Enough beats are left this turn and its ooblet is not busy with an earlier move.
	/// </summary>
	public bool CanBePerformed()
	{
		if (!ManagerSingleton<BattleHandler>.HasInstance)
			return false;
		BattleHandler b = ManagerSingleton<BattleHandler>.I();
		return GetBeatsCost() <= b.beatsLeft && !b.IsBusy(ooblet);
	}
}
