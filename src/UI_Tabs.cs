using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// A row of tabs on a ListBehaviourHandler: Fill names them (or keeps the view's), a click or SelectTab picks one
/// and raises tabChanged; the tab-left and tab-right buttons step through the tabs that are not disabled while the
/// panel holding them has the focus.
/// </summary>
public class UI_Tabs : MonoBehaviour
{
	public ListBehaviourHandler lbh;
	public float unselectedScale = 0.9f;

	public event ListBehaviourHandler.ItemDelegate tabChanged;

	[System.NonSerialized]
	public int currentTab = -1;

	string[] names;
	readonly HashSet<int> disabled = new HashSet<int>();
	bool hooked;

	/// <summary>
	/// One tab per name; with no names, the tabs the view already has.
	/// </summary>
	public void Fill(string[] tabNames = null)
	{
		names = tabNames;
		disabled.Clear();
		if (!hooked)
		{
			lbh.renderDelegate += RenderTab;
			lbh.submitDelegate += SubmitTab;
			hooked = true;
		}
		lbh.FillList(names != null ? names.Length : lbh.uiList.items.Length);
	}

	void RenderTab(int index, Transform root)
	{
		if (names != null)
		{
			root.GetComponentInChildren<TMP_Text>(true).text = names[index];
		}
		root.localScale = Vector3.one * (index == currentTab ? 1f : unselectedScale);
	}

	public void SelectTab(int index)
	{
		SubmitTab(index, lbh.uiList.items[index].transform);
	}

	public void SubmitTab(int index, Transform root)
	{
		if (disabled.Contains(index))
		{
			return;
		}
		currentTab = index;
		lbh.Refresh();
		if (tabChanged != null)
		{
			tabChanged(index, root);
		}
	}

	public void DisableTab(int index)
	{
		disabled.Add(index);
		AltButtonJuice2 juice = lbh.uiList.items[index].GetComponentInChildren<AltButtonJuice2>();
		if (juice != null)
		{
			juice.Disable(true);
		}
	}

	void Update()
	{
		UI_Panel panel = GetComponentInParent<UI_Panel>();
		int count = lbh.uiList.items.Length;
		if (count == 0 || (panel != null && ManagerSingleton<UIManager>.I().highestModal != panel))
		{
			return;
		}
		InputController input;
		Rewired.Player player;
		InputController.GetInputObjects(out input, out player);
		int dir = input.TabLeftBtn(player) ? -1 : input.TabRightBtn(player) ? 1 : 0;
		if (dir == 0)
		{
			return;
		}
		for (int step = 1; step < count; step++)
		{
			int next = ((currentTab + dir * step) % count + count) % count;
			if (!disabled.Contains(next))
			{
				SelectTab(next);
				return;
			}
		}
	}
}
