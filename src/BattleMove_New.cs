using System;
using UnityEngine;

/// <summary>
/// A dance move, drawn as a card: its name, art, card template, and what each level of it costs (beats), does
/// (power) and how many turns it keeps its ooblet busy.
/// </summary>
[CreateAssetMenu(fileName = "BattleMove", menuName = "Scriptable/New Battle Move")]
public class BattleMove_New : ScriptableObject
{
	public enum CardType
	{
		oobletMove,
		oneTimeUseGeneric
	}

	[Serializable]
	public class MoveLevel
	{
		public int ap;
		public int power;
		public int turns;
	}

	public CardType cardType;
	/// <summary>
	/// Index into BattleLibrary.cardTemplates.
	/// </summary>
	public int template;
	public string visualName;
	/// <summary>
	/// "[x]" stands for the power of the level shown.
	/// </summary>
	public string description;
	public Texture graphic;
	public Color moveColor = Color.white;
	public MoveLevel[] levels = new MoveLevel[0];

	public string visualName_obj
	{
		get { return TextObject.Create("BattleMoves/" + name, visualName).ToString(); }
	}

	/// <summary>
	/// The level's numbers; levels past the last one use the last.
	/// </summary>
	public MoveLevel GetLvl(int level)
	{
		if (levels == null || levels.Length == 0)
			return new MoveLevel();
		return levels[Mathf.Clamp(level, 0, levels.Length - 1)];
	}

	/// <summary>
	/// With a move in battle, its own level counts; without one, the level given.
	/// </summary>
	public string GetDescription(MoveInBattle m, int level)
	{
		MoveLevel l = GetLvl(m == null ? level : m.level);
		string text = TextObject.Create("BattleMoves/" + name + "_desc", description ?? "").ToString();
		return text.Replace("[x]", l.power.ToString());
	}

	public int OccupiesOobletForTurns(MoveInBattle m)
	{
		return GetLvl(m == null ? 0 : m.level).turns;
	}

	public Color GetMoveColor()
	{
		return moveColor;
	}
}
