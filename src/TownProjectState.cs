using System;
using System.Collections.Generic;
using TownProjects;
using UnityEngine;

/// <summary>
/// The progress of one town task, kept in WorldManager.townProjects.
/// </summary>
[Serializable]
public class TownProjectState
{
	public TownProjectTag id;
	public TownProjectStatus status;
	public int daysInStatus;

	public TownProjectStatus Status
	{
		get { return status; }
		set
		{
			if (status == value) return;
			status = value;
			daysInStatus = 0;
		}
	}

	static TextObject taskStarted;

	/// <summary>
	/// The state of a tag; one that has none yet gets it, starting as its project's data says. quiet: no warning then.
	/// </summary>
	public static TownProjectState Get(TownProjectTag tag, bool quiet = false)
	{
		WorldManager wm = ManagerSingleton<WorldManager>.I();
		if (wm.townProjects == null)
			wm.townProjects = new TownProjectState[0];
		for (int i = 0; i < wm.townProjects.Length; i++)
		{
			if (wm.townProjects[i] != null && wm.townProjects[i].id == tag)
				return wm.townProjects[i];
		}
		if (!quiet)
			Debug.LogWarning("no saved state for town project " + tag + ", making one");
		TownProject template = TownProject.Get(tag);
		TownProjectState state = new TownProjectState();
		state.id = tag;
		state.status = template != null ? template.startingStatus : TownProjectStatus.not_yet_available;
		List<TownProjectState> list = new List<TownProjectState>(wm.townProjects);
		list.Add(state);
		wm.townProjects = list.ToArray();
		return state;
	}

	/// <summary>
	/// A new day for every task's timer.
	/// </summary>
	public static void TickAll()
	{
		TownProjectState[] all = ManagerSingleton<WorldManager>.I().townProjects;
		if (all == null) return;
		for (int i = 0; i < all.Length; i++)
		{
			if (all[i] != null)
				all[i].daysInStatus++;
		}
	}

	public TownProject EV()
	{
		return TownProject.Get(id);
	}

	public void Begin()
	{
		Status = TownProjectStatus.active;
		if (taskStarted == null)
			taskStarted = TextObject.Create("TownProjects/taskStarted", "Tinstle Task started: {0}");
		TownProject tp = EV();
		ManagerSingleton<UIManager>.I().GetPanel<UI_BetterLittleAlert>().Go(taskStarted.ToString(tp != null ? tp.projectDescription_obj : id.ToString()));
	}

	public void BeDone()
	{
		if (status == TownProjectStatus.done) return;
		Status = TownProjectStatus.done;
		ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.tinstleTaskCompleted, 1);
		ManagerSingleton<UIManager>.I().GetPanel<UI_TinstleTaskEnded>().Init(id);
		// The tasks that follow this one (it is among their unlock requirements) can be taken on now.
		foreach (TownProject next in DataLibrary.Get().worldLibrary.townProjects)
		{
			if (Array.IndexOf(next.unlockRequirements, id) >= 0 && Get(next.tag, true).status == TownProjectStatus.not_yet_available)
				Get(next.tag, true).Status = TownProjectStatus.available;
		}
	}

	public bool CanBeActivated()
	{
		TownProject tp = EV();
		return status == TownProjectStatus.available && (tp == null || !tp.IsLocked());
	}

	/// <summary>
	/// The player has seen the task's newest step: an active task becomes activeSeen, an acquired one starts
	/// building. alert: tell the player.
	/// </summary>
	public void MarkAsSeen(bool alert = true)
	{
		if (status == TownProjectStatus.active)
			Status = TownProjectStatus.activeSeen;
		else if (status == TownProjectStatus.acquired)
			Status = TownProjectStatus.constructionStarted;
		else
			return;
		if (alert)
		{
			TownProject tp = EV();
			ManagerSingleton<UIManager>.I().GetPanel<UI_BetterLittleAlert>().Go(tp != null ? tp.projectDescription_obj : id.ToString());
		}
	}

	public bool IsActive()
	{
		return status == TownProjectStatus.active || status == TownProjectStatus.activeSeen;
	}

	public bool IsActiveSeenOrMore()
	{
		return status >= TownProjectStatus.activeSeen;
	}

	public bool HasBegun()
	{
		return status >= TownProjectStatus.active;
	}

	public bool IsDone()
	{
		return status == TownProjectStatus.done;
	}

	public bool IsDoneOrTimerDone()
	{
		return status == TownProjectStatus.done || status == TownProjectStatus.doneTimer;
	}
}
