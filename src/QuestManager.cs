using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's quests, the daily challenges, the wildlands challenge and the states of the event chains.
/// </summary>
public class QuestManager : ManagerSingleton<QuestManager>
{
	public List<QuestStatus> quests = new List<QuestStatus>();
	public List<QuestData> completedQuests = new List<QuestData>();
	public List<DailyChallenge> dailyChallenges = new List<DailyChallenge>();
	public List<string> usedFindSpots = new List<string>();

	public WildlandsChallenge wildlandsC;
	public InventoryCell wildlandsBoxCell = new InventoryCell();

	public int tippytopBecomeActiveAfterSleepCount;

	public EventChain_Cola_A.EventState cola_state;
	public EventChain_Mamoonia.EventState mamoonia_state;
	public EventChain_NullwhereTrail3.EventState nullwhere_state;
	public EventChain_PortForward.EventState portforward2_state;
	public EventChain_PantsabearHill.EventState pantsabearHill_state;
	public EventChain_TippyTop.EventState tippyTop_state;
	public EventChain_Dirigible.EventState dirigible_state;
	public EventChain_Oobnet.EventState oobnet_state;
	public EventChain_HalloweenEvent.EventState halloween_state;
	public EventChain_OobletIslands.EventState oobletIslands_state;
	public EventChain_BungleHQ.EventState bungleHQ_state;
	public EventChain_TownProjects.EventState townProjects_state;
	/// <summary>
	/// Flags of the event chains (WorldEventChain.GetBool).
	/// </summary>
	public List<bool> eventBools = new List<bool>();

	/// <summary>
	/// Things that listen for named happenings (a spot to clear, a quest that moved on).
	/// </summary>
	public Action<string> broadcastAction;

	/// <summary>
	/// A daily challenge: a one-step quest made from a template for today.
	/// </summary>
	[Serializable]
	public class DailyChallenge
	{
		public DailyChallengeTemplate template;
		public QuestStatus quest;
	}

	public void BroadcastString(string s)
	{
		if (broadcastAction != null)
			broadcastAction(s);
	}

	public QuestStatus GetQuestByData(QuestData data)
	{
		for (int i = 0; i < quests.Count; i++)
		{
			if (quests[i].data == data)
				return quests[i];
		}
		return null;
	}

	public QuestStatus BeginQuest(QuestData data)
	{
		QuestStatus qs = GetQuestByData(data);
		if (qs) return qs;
		qs = new QuestStatus(data);
		bool firstShown = !UI_QuestPanel.Applicable();
		quests.Add(qs);
		UI_QuestHUD.TryRefreshQUestHUD();
		// The HUD's quest section comes in with the first thing it can show; after that it only redraws.
		if (firstShown && UI_GameHUD.instance != null)
			UI_GameHUD.instance.QuestShown_Toggled();
		else
			UI_GameHUD.TryToRefreshQuestHUD();
		// With the game's HUD away (between scenes, a scene that is no game's), the new quest slides in on its own.
		if (UI_GameHUD.instance == null || UI_GameHUD.instance.closing)
			StartCoroutine(ShowOnQuestOnlyHUD(ManagerSingleton<UIManager>.I().GetPanel<UI_QuestOnlyHUD>()));
		return qs;
	}

	/// <summary>
	/// The quest-only HUD places its block off-screen as it starts, so it slides in from the frame after.
	/// </summary>
	System.Collections.IEnumerator ShowOnQuestOnlyHUD(UI_QuestOnlyHUD hud)
	{
		yield return null;
		if (hud != null)
			hud.QuestShow(true, true);
	}

	public void CompleteQuest(QuestData data)
	{
		QuestStatus qs = GetQuestByData(data);
		if (qs)
		{
			for (int i = 0; i < qs.progress.Length; i++)
				qs.progress[i] = qs.subQuests[i].amount;
			quests.Remove(qs);
		}
		if (!completedQuests.Contains(data))
			completedQuests.Add(data);
		if (data.rewards != null && data.rewards.Length > 0)
			ManagerSingleton<UIManager>.I().GetPanel<UI_JunkGet_Simple>().Go(data.rewards);
		BroadcastString("questComplete_" + data.name);
		UI_QuestHUD.TryRefreshQUestHUD();
		UI_GameHUD.TryToRefreshQuestHUD();
	}

	/// <summary>
	/// The newest running quest that shows its steps on the HUD, or null.
	/// </summary>
	public QuestStatus GetFancyHUDQuest()
	{
		for (int i = quests.Count - 1; i >= 0; i--)
		{
			if (quests[i].data != null && quests[i].data.fancyHUD)
				return quests[i];
		}
		return null;
	}

	public bool HasDailyChallenges()
	{
		return dailyChallenges != null && dailyChallenges.Count > 0;
	}

	/// <summary>
	/// Today's challenges: drawn from the templates whose conditions hold and that can be done, each template
	/// weighted by its fudge, with a random count and a customised step where the action names a thing.
	/// </summary>
	public void BeginDailyChallenges()
	{
		dailyChallenges = new List<DailyChallenge>();
		QuestLibrary lib = QuestLibrary.Get();
		if (lib.dailyChallenges == null) return;

		List<DailyChallengeTemplate> pool = new List<DailyChallengeTemplate>();
		for (int i = 0; i < lib.dailyChallenges.Length; i++)
		{
			DailyChallengeTemplate t = lib.dailyChallenges[i];
			if (t == null || t.legacyUnusedAsset || !t.ConditionsMet() || !t.IsPossible()) continue;
			for (int f = 0; f < Mathf.Max(1, t.likelyhoodFudge); f++)
				pool.Add(t);
		}

		while (dailyChallenges.Count < lib.dailyChallengesPerDay && pool.Count > 0)
		{
			DailyChallengeTemplate t = pool[UnityEngine.Random.Range(0, pool.Count)];
			pool.RemoveAll(x => x == t);

			SubQuest sq = new SubQuest();
			sq.type = SubQuest.SubQuestType.statAction;
			sq.statActionIfApplicable = t.action;
			sq.amount = t.numberOfTimes != null && t.numberOfTimes.Length > 0 ? t.numberOfTimes[UnityEngine.Random.Range(0, t.numberOfTimes.Length)] : 1;
			switch (t.action)
			{
			case Stats.ActionType.craftItem_specific:
				DailyChallengeTemplate.CustomizeSubquest_AnyCraftableItem(sq);
				break;
			case Stats.ActionType.plantedSeed_specific:
				DailyChallengeTemplate.CustomizeSubquest_AnyPlantableSeed(sq);
				break;
			case Stats.ActionType.talkedToNPC_specific:
				DailyChallengeTemplate.CustomizeSubquest_AnyBefriendableNPC(sq);
				break;
			}

			QuestStatus qs = new QuestStatus();
			qs.SetSubQuests(new SubQuest[] { sq });
			dailyChallenges.Add(new DailyChallenge { template = t, quest = qs });
		}
		UI_GameHUD.TryToRefreshQuestHUD();
	}

	/// <summary>
	/// Statistics tells of each logged action; running quests and challenges count it, and the HUD shows their progress.
	/// </summary>
	public void ActionLogged(Stats.ActionType action, int number, CollectableItem item, int details)
	{
		for (int i = 0; i < quests.Count; i++)
			quests[i].ActionLogged(action, number, item, details);
		for (int i = 0; dailyChallenges != null && i < dailyChallenges.Count; i++)
			dailyChallenges[i].quest.ActionLogged(action, number, item, details);
		UI_QuestHUD.TryRefreshQUestHUD();
		UI_GameHUD.TryToRefreshQuestHUD();
	}
}
