using System;
using System.Collections.Generic;
using TMPro;

/// <summary>
/// Asks the player to pick one of their ooblets (for a potion, a coop slot, the wildlands): submit hands
/// the pick to the caller, cancel closes and tells it.
/// </summary>
public class UI_GenericOobletList : UI_Panel, IRecordInstance
{
	public static UI_GenericOobletList instance;

	public TMP_Text header;
	public OobletListRenderer list;

	Action<OobletStats> onCancel;

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// onlyFollowing lists only the ooblets following the player; sortByStatus orders the rest by status.
	/// </summary>
	public void Init(string title, Action<OobletStats> onSubmit, Action<OobletStats> cancel, bool onlyFollowing, bool sortByStatus)
	{
		if (header != null)
			header.text = title;
		onCancel = cancel;
		List<OobletStats> oobs = new List<OobletStats>();
		foreach (PlayerOoblet po in ManagerSingleton<OobletManager>.I().playerOoblets)
		{
			if (po == null || po.stats == null)
				continue;
			if (onlyFollowing && po.stats.status != OobletStats.Status.following)
				continue;
			oobs.Add(po.stats);
		}
		list.greyOutBusyOoblets = !onlyFollowing;
		list.Init(oobs, TextObject.Quick("select", "UI_Misc"), "", false, sortByStatus);
		list.SetSubmitAction(onSubmit);
		list.Refresh(oobs);
		list.SelectFirstOoblet();
		list.list.TryToSelectIndex_FallBacktoClosest(0);
	}

	void Update()
	{
		if (closing || opening)
			return;
		if (ManagerSingleton<UIManager>.I().highestModal != this)
			return;
		InputController.GetInputObjects(out InputController ic, out Rewired.Player p);
		if (ic.CancelBtn(p))
		{
			onCancel?.Invoke(null);
			BeginClose();
		}
	}
}
