/*
 * Shows the player's daily challenges and quests, and closes on cancel while it is the top modal.
 * OpenIfApplicable opens it only when at least one of those lists has entries.
 */
using UnityEngine;
using TMPro;
using Rewired;

public class UI_QuestPanel : UI_Panel, IRecordInstance
{
	public static UI_QuestPanel instance;
	public GameObject questsTitle;
	public QuestSection qs;
	public UI_DailyChallengesSection dc;

	public void RecordInstance()
    {
		instance = this;
    }

	public void Init()
    {
		dc.Refresh();
		qs.Refresh();
		// The quests title is hidden when there are no quests.
		questsTitle.SetActive(qs.HasQuests());
	}


	public void Update()
	{
		if (closing)
			return;
		// Input is ignored while another modal sits above this panel.
		if (ManagerSingleton<UIManager>.I().highestModal != this)
			return;
		InputController.GetInputObjects(out InputController input, out Rewired.Player p);
		if (input.CancelBtn(p))
		{
			BeginClose();
		}
	}

	public static void OpenIfApplicable()
    {
		if (Applicable())
			UIManager.I().GetPanel<UI_QuestPanel>().Init();
    }
	public static bool Applicable()
	{
		bool noQuests = false;
		if (QuestSection.GetQuests().Count == 0)
			noQuests = true;
		bool noChallenges = false;
		if (!QuestManager.I().HasDailyChallenges())
			noChallenges = true;
		// Returns false only when both lists are empty; for example, 0 quests but some daily
		// challenges gives true.
		return (!noChallenges || !noQuests);
	}

}
