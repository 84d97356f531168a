/*
 * Shows how many "TrashItem" items the player holds. The static Boop refreshes the count, with a
 * pop effect on the can icon, whenever an instance exists.
 */
using Rewired;
using UnityEngine;
using TMPro;

public class UI_ReconstitootTooltip : UI_Panel, IRecordInstance
{

	public static UI_ReconstitootTooltip instance;
	public Transform canIndicator;
	public TMP_Text text;

    public void RecordInstance()
    {
		instance = this;
    }

    public void Awake()
	{
		// Sets the starting count without the pop effect.
		text.text = InventoryManager.PlayerInv().NumberOfThisItem(FullItemLibrary.Get().GetItem("TrashItem")).ToString();
	}

	public void Refresh()
    {
		HelperMonkey.I().PopThis(canIndicator, true);
		text.text = InventoryManager.PlayerInv().NumberOfThisItem(FullItemLibrary.Get().GetItem("TrashItem")).ToString();
	}

    public static void Boop()
    {
		if (instance != null)
			instance.Refresh();
    }
}
