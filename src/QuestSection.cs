using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of running quests (on the HUD or in the quest panel): each row the quest's name and its next step.
/// </summary>
public class QuestSection : MonoBehaviour
{
	public ListBehaviourHandler lbh;
	/// <summary>
	/// Shows only the newest quest (the HUD while it slides in).
	/// </summary>
	public bool onlyShowNewest;

	List<QuestStatus> shown = new List<QuestStatus>();

	public static List<QuestStatus> GetQuests()
	{
		return new List<QuestStatus>(ManagerSingleton<QuestManager>.I().quests);
	}

	public bool HasQuests()
	{
		return GetQuests().Count > 0;
	}

	public void Refresh()
	{
		shown = GetQuests();
		if (onlyShowNewest && shown.Count > 1)
			shown = shown.GetRange(shown.Count - 1, 1);
		lbh.Reset();
		lbh.renderDelegate += RenderQuest;
		lbh.FillList(shown.Count);
	}

	void RenderQuest(int index, Transform root)
	{
		QuestStatus qs = shown[index];
		SubQuest next = qs.FirstIncompleteSubQuest();
		UI_Panel.SetText("questName", root, qs.data != null ? qs.data.questName : "");
		UI_Panel.SetText("questStep", root, next != null ? next.description : "");
	}
}
