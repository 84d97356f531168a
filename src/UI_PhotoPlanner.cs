using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Before the photo booth's shots: the player picks which of the ooblets following them pose too, up to the booth's
/// number of places. Done hands the places to onDone (an empty place is null); closing otherwise takes no photos.
/// </summary>
public class UI_PhotoPlanner : UI_Panel, IRecordInstance
{
	public static UI_PhotoPlanner instance;

	public delegate void DoneDelegate(PlayerOoblet[] ooblets);
	public DoneDelegate onDone;

	public ListBehaviourHandler lbh;
	public int numberOfPlaces = 3;

	readonly List<PlayerOoblet> candidates = new List<PlayerOoblet>();
	readonly List<PlayerOoblet> chosen = new List<PlayerOoblet>();

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// Lists the ooblets following the player (they pose from where they are), the first ones already chosen.
	/// </summary>
	public void Init()
	{
		candidates.Clear();
		chosen.Clear();
		foreach (PlayerOoblet po in ManagerSingleton<OobletManager>.I().playerOoblets)
		{
			if (po != null && po.stats != null && po.stats.status == OobletStats.Status.following && po.stats.oobletInWorld != null)
				candidates.Add(po);
		}
		for (int i = 0; i < candidates.Count && i < numberOfPlaces; i++)
			chosen.Add(candidates[i]);
		lbh.renderDelegate = RenderOoblet;
		lbh.submitDelegate = ToggleOoblet;
		lbh.FillList(candidates.Count);
		lbh.TryToSelectIndex_FallBacktoClosest(0);
	}

	void RenderOoblet(int index, Transform root)
	{
		OobletStats stats = candidates[index].stats;
		SetText("text", root, string.IsNullOrEmpty(stats.NickName) ? stats.oobletType.visualName_obj : stats.NickName);
		root.Find("btn/chosen").gameObject.SetActive(chosen.Contains(candidates[index]));
	}

	/// <summary>
	/// Takes the ooblet out of the photo, or puts it in if a place is free.
	/// </summary>
	void ToggleOoblet(int index, Transform root)
	{
		PlayerOoblet po = candidates[index];
		if (!chosen.Remove(po) && chosen.Count < numberOfPlaces)
			chosen.Add(po);
		lbh.Refresh();
	}

	public void Done()
	{
		PlayerOoblet[] places = new PlayerOoblet[numberOfPlaces];
		for (int i = 0; i < chosen.Count; i++)
			places[i] = chosen[i];
		DoneDelegate done = onDone;
		onDone = null;
		BeginClose();
		if (done != null)
			done(places);
	}

	void Update()
	{
		if (closing || ManagerSingleton<UIManager>.I().highestModal != this)
			return;
		InputController.GetInputObjects(out InputController input, out Rewired.Player player);
		if (input.CancelBtn(player))
			BeginClose();
	}
}
