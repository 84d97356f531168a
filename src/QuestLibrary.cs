using System;
using UnityEngine;

/// <summary>
/// The data of the quest systems: the Plennys quest boards, the daily challenges.
/// </summary>
public class QuestLibrary : ScriptableObject
{
	/// <summary>
	/// True once the game's services and its game state are up; until then DataLibrary.Get() gives null.
	/// </summary>
	public static bool servicesAndGameRunning;

	[Serializable]
	public class ColourPair
	{
		public Color A;
		public Color B;
	}

	[Header("plennys")]
	public float[] plennysTierPrecentages;
	public float[] plennysPlusTierPrecentages;
	public int plennysAcceptQuestStartNum;
	public int plennysAcceptQuestPerTier;
	public int plennysPlusAcceptQuestStartNum;
	public int plennysPlusAcceptQuestPerTier;
	public ColourPair[] questTierColours;

	[Header("daily challenges")]
	public DailyChallengeTemplate[] dailyChallenges;
	public int dailyChallengesPerDay = 3;

	public static QuestLibrary Get()
	{
		return DataLibrary.Get().questLibrary;
	}
}
