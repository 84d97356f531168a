/*
 * Draws the hotbar cells from the player's inventory and steps the selected hotbar item with the
 * hot-item buttons. Refresh resizes the cell list to the configured hotbar size and redraws every
 * cell; the static helpers forward to the live instance only when one exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;
using System.Linq;
using System;
using Fabric;
using Prime31.ZestKit;

public class UI_HotBar : UI_Panel, IRecordInstance {
	public static UI_HotBar instance;
	
	public UI_List cellsList;
	public int[] inventoryNumbers;
	
	List<UI_HotbarCell> cellies;
    public void RecordInstance() {instance = this;}
	public override float fontSizeScale {
			get {
				return 1.3f;
			}
		}
		
	public override int panelSizeScale {
			get {
				return 130;
			}
		}
	
	private void Start()
	{
		// Refresh must run first because it fills cellies.
		Refresh();
		
		
		for(int i =0; i < cellies.Count; i++)
		{
			// Gives each cell its inventory number, passing -1 as the fallback.
			int invNo = HelperMonkey.SafeFetch(i, inventoryNumbers, -1);
			
			cellies[i].Setup(i, invNo);
		}
	}
	
	public static void BounceCellIfInstanced(int i)
	{
		if(instance == null)
			return;
			
		instance.BounceNewItem(i);
	}
	
	public static void CloseLatest()
	{
		if(instance==null)
		{
			return;
		}
		
		instance.BeginClose();
	}
	
	private void Update()
	{
		InputController con;
		Rewired.Player player;
		InputController.GetInputObjects(out con, out player);
		
		if(con.HotItemDown(player))
			ManagerSingleton<InventoryManager>.I().HotbarItemIncrement(-1);
		
		if(con.HotItemUp(player))
			ManagerSingleton<InventoryManager>.I().HotbarItemIncrement(1);
	}
	
	public static void RefreshIfInstanced()
	{
		if(!instance)
			return;
			
		instance.Refresh();
	}
	
	public void ClickedHotbarItem(int i)
	{
		ManagerSingleton<InventoryManager>.I().SelectHotbarItem(i);
	}
	
	public void Refresh()
	{
		int size = NumberLibrary.PlayerCharacterProperties.HotbarSize();
		List<InventoryCell> itms = InventoryManager.PlayerInv().itms;
		
		cellsList.ResizeTo(size);
		cellies = cellsList.GetComponentsInItems<UI_HotbarCell>();
		
		for(int i =0; i < size; i++)
		{
			if(ManagerSingleton<InventoryManager>.I().selectedItem == i)
				cellies[i].isSelected = true;
			else
				cellies[i].isSelected = false;
		
			// Cells past the end of the inventory are drawn empty; with size 8 and 5 items, cells
			// 5 to 7 are empty.
			if(i < itms.Count)
			{
				if(itms[i].IsEmpty())
					cellies[i].DrawEmpty();
				else
					cellies[i].DrawItem(itms[i]);
			}
			else
			{
			
				cellies[i].DrawEmpty();
			}
		}
	}
	
	public void BounceNewItem(int index)
	{
		RectTransform item = cellies[index].bg.rectTransform;
		
		HelperMonkey.I().PopThis(item, true, 1f);
	}
}
