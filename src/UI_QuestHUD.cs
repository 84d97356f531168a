/*
 * Shows a HUD list of the sub-quests of the quest returned by GetFancyHUDQuest, with one
 * QuestHUD_Requirement row per sub-quest. The panel begins closing as soon as UI_GameHUD is
 * missing or closing.
 */
using UnityEngine;
using Laundromat_Classes.Save;

public class UI_QuestHUD : UI_Panel, IRecordInstance
{
	public static UI_QuestHUD instance;

	public ListBehaviourHandler questRequirements;

	QuestStatus quest;

	public void RecordInstance()
	{
		instance = this;
	}

	void Start()
	{
		Refresh();
        QuestHUD_Requirement.aRequirementIsShown = false;
    }

	void Update()
	{
	    if(closing)
		{
			return;
		}

		if(UI_GameHUD.instance == null || UI_GameHUD.instance.closing)
		{
			BeginClose();
		}
	}

	public void Refresh()
	{
        QuestHUD_Requirement.aRequirementIsShown = false;
        quest = ManagerSingleton<QuestManager>.I().GetFancyHUDQuest();

		questRequirements.Reset();
        questRequirements.renderDelegate += RenderRequirement;
		// When there is no quest, the list is filled with 0 rows.
		questRequirements.FillList(quest == null ? 0 : quest.SubQuests().Length);
	}

	void RenderRequirement(int index, Transform root)
	{
		root.GetComponent<QuestHUD_Requirement>().Init(quest, index);
	}

	/// <summary>
	/// GetPanel is called only for its side effect, and its result is discarded. The refresh runs
	/// only if an instance has been recorded.
	/// </summary>
	public static void TryRefreshQUestHUD()
	{
		if(ManagerSingleton<QuestManager>.I().GetFancyHUDQuest() != null)
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_QuestHUD>();
		}

		if(instance == null)
		{
			return;
		}
		instance.Refresh();
	}
}
