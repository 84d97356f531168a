/*
 * Fills the list with a snapshot of QuestManager's daily challenges, and hides the whole section
 * when there are none. Each row shows the template's description and icon for the first sub-quest,
 * that sub-quest's progress against its amount, and a done marker once it is complete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Today's challenges in the quest panel and on the HUD: icon, description and progress of each.
/// </summary>
public class UI_DailyChallengesSection : MonoBehaviour
{
	public ListBehaviourHandler lbh;

	List<QuestManager.DailyChallenge> challenges = new List<QuestManager.DailyChallenge>();

	public void Refresh()
	{
		List<QuestManager.DailyChallenge> all = ManagerSingleton<QuestManager>.I().dailyChallenges;
		// The copy keeps row indices valid against the list that was counted, even if the
		// manager's list changes later.
		challenges = all != null ? new List<QuestManager.DailyChallenge>(all) : new List<QuestManager.DailyChallenge>();
		gameObject.SetActive(challenges.Count > 0);
		lbh.Reset();
		lbh.renderDelegate += RenderChallenge;
		lbh.FillList(challenges.Count);
	}

	void RenderChallenge(int index, Transform root)
	{
		QuestManager.DailyChallenge d = challenges[index];
		SubQuest sq = d.quest.SubQuests()[0];
		UI_Panel.SetText("description", root, d.template.Description(d));
		// Only the first sub-quest is shown, e.g. progress 3 of amount 5 reads "3/5".
		UI_Panel.SetText("progress", root, d.quest.progress[0] + "/" + sq.amount);
		Transform icon = root.Find("icon");
		// The icon and done children are optional in a row, while description and progress are set
		// through SetText.
		if (icon != null)
			icon.GetComponent<Image>().sprite = d.template.Icon(sq);
		Transform done = root.Find("done");
		if (done != null)
			done.gameObject.SetActive(d.quest.SubQuestIsComplete(0));
	}
}
