/*
 * Shows the worn items as buttons and takes one off when its button is clicked. Awake records the
 * static instance and fills the list. Refresh sizes the UI list to the worn count and sets each
 * icon, name tooltip and 70-unit icon size clamp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_WornItems : MonoBehaviour
{
	public UI_List wornItems;
	public static UI_WornItems instance;
	public List<GameObject> wornItemsAsList;

	private void Awake()
	{
		instance = this;

		Refresh();
	}

	public void Selected(GameObject btnObj)
	{
		int index = wornItems.GetIndex(btnObj);
		WearableItem itm = InventoryManager.I().wornItems[index];

		InventoryManager.I().UnWearItem(itm);
		Refresh();
		// The inventory UI is told only when the item changes inventory size.
		if (itm.wearableProperties.increasesInventorySize != 0)
		{
			UI_Inventory.instance.InventorySizeMayHaveChanged();
		}
		// After removal, selection moves to the previous button, or to the list itself if any
		// items remain.
		if (index > 0)
		{
			UIManager.I().SelectAButton(wornItems.items[index - 1].transform);
		}
		else if (InventoryManager.I().wornItems.Count > 0)
		{
			UIManager.I().SelectAButton(wornItems.transform);
		}
	}

	public void Refresh()
	{
		wornItems.ResizeTo(InventoryManager.I().wornItems.Count);
		for (int i = 0; i < InventoryManager.I().wornItems.Count; i++)
		{
			Image icon = wornItems.items[i].transform.Find("btn/icon").GetComponent<Image>();
			icon.sprite = InventoryManager.I().wornItems[i].Sprite;
			wornItems.items[i].transform.Find("btn").GetComponent<ToolTippableUI>().tooltipMessage = InventoryManager.I().wornItems[i].DisplayName();
			HelperMonkey.I().SpriteSizeClamped(icon, 70);
		}
		wornItemsAsList = HelperMonkey.ArrayToList(wornItems.items);;
	}
}
