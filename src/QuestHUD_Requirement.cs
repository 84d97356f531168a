using UnityEngine;

/// <summary>
/// One step of the quest on the HUD: its text, ticked when done; the first step not done is marked as the current one.
/// </summary>
public class QuestHUD_Requirement : MonoBehaviour
{
	/// <summary>
	/// Set once a row has been marked current, so only one is; the HUD clears it before it draws.
	/// </summary>
	public static bool aRequirementIsShown;

	public ContainedText text;
	public GameObject check;
	public GameObject current;

	public void Init(QuestStatus quest, int index)
	{
		SubQuest sq = quest.SubQuests()[index];
		bool complete = quest.SubQuestIsComplete(index);
		string progress = sq.amount > 1 ? " " + quest.progress[index] + "/" + sq.amount : "";
		text.SetText(sq.description + progress);
		check.SetActive(complete);
		bool isCurrent = !complete && !aRequirementIsShown;
		if (isCurrent) aRequirementIsShown = true;
		current.SetActive(isCurrent);
	}
}
