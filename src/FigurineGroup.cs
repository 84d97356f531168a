using System;
using UnityEngine;

/// <summary>
/// A shelf in the world with a slot per species of its group; the player puts figurines in and
/// takes them out through the figurine group panel.
/// </summary>
public class FigurineGroup : MonoBehaviour, IInteractable
{
	public int groupIndex;
	public string groupName;
	public Transform slots;
	public GroupStatus groupStatus = new GroupStatus();

	public string figurineGroup_obj => TextObject.Create("UI_General/figurineGroup_" + groupName, groupName).ToString();

	[Serializable]
	public class GroupStatus
	{
		public FigurineItem[] inSlots = new FigurineItem[0];

		/// <summary>
		/// Takes the figurine out of the slot and back into the player's pockets.
		/// </summary>
		public void RemoveFigurine(int slot)
		{
			if (slot < 0 || slot >= inSlots.Length || inSlots[slot] == null)
			{
				return;
			}
			InventoryManager.PlayerInv().Add(inSlots[slot], 1, false);
			inSlots[slot] = null;
		}
	}

	FigurineLibrary.FigurineGroupList GroupList()
	{
		return FigurineLibrary.Get().groups[groupIndex];
	}

	void Start()
	{
		Refresh();
	}

	public void FigurineAdded(FigurineItem itm, int slot)
	{
		if (slot < 0)
		{
			return;
		}
		if (groupStatus.inSlots.Length <= slot)
		{
			Array.Resize(ref groupStatus.inSlots, GroupList().species.Length);
		}
		groupStatus.inSlots[slot] = itm;
		Refresh();
	}

	/// <summary>
	/// Redraws the figurine standing in each slot.
	/// </summary>
	public void Refresh()
	{
		if (slots == null)
		{
			return;
		}
		for (int i = 0; i < slots.childCount; i++)
		{
			Transform slot = slots.GetChild(i);
			for (int c = slot.childCount - 1; c >= 0; c--)
			{
				Destroy(slot.GetChild(c).gameObject);
			}
			if (i < groupStatus.inSlots.Length && groupStatus.inSlots[i] != null)
			{
				Transform fig = groupStatus.inSlots[i].DrawOnSurface(false, 0, i);
				fig.SetParent(slot, false);
			}
		}
	}

	public bool CanBeInteractedWith()
	{
		return true;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			i.completeAction += Open;
		}
	}

	void Open(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_FigurineGroup>().Init(this, GroupList());
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}
}
