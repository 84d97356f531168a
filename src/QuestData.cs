using UnityEngine;

/// <summary>
/// A quest as written: who gives it, its steps and its rewards.
/// </summary>
public class QuestData : ScriptableObject
{
	public string questName;
	public NPCName giver;
	/// <summary>
	/// Shown with its steps on the game HUD while it runs.
	/// </summary>
	public bool fancyHUD;
	public SubQuest[] subQuests = new SubQuest[0];
	public Reward[] rewards = new Reward[0];
}
