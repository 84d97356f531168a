/*
 * Lets the player preview and buy hair or facial-hair colours, showing each colour in a list row
 * and applying it to the inventory as soon as it is highlighted. Init snapshots the worn hair and
 * colours, builds the colour list from the hair shop and hooks the list's render, select and
 * submit callbacks. Selecting writes the colour straight into InventoryManager and redraws the
 * preview. Submitting closes if that colour is already owned, or else asks to buy it through a
 * confirmation dialog whose action is Pay. Switching tabs or cancelling puts the snapshot values
 * back.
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
using LaundryBear.Platform;

public class UI_HairColourChooser : UI_Panel, IRecordInstance {
	public static UI_HairColourChooser instance;
	
	public Sprite notCurrentSprite, currentSprite;
	
	public Transform playerHook;
	
	/// <summary>
	/// Colours worn when Init ran; ModeChange and the cancel button write these back into
	/// InventoryManager.
	/// </summary>
	public int originalHairColour;
	public int originalFacialHairColour;
	
	HairMeshItem originalHair, originalFacialHair;
	
	public ListBehaviourHandler hairList;
	
	/// <summary>
	/// False edits the head hair colour, true edits the facial hair colour; tabs[0] and tabs[1]
	/// show the two modes.
	/// </summary>
	bool changingFacialHair;
	
	public RenderUIMesh gummiesIcon;
	public TMP_Text playerMoney;
	
	/// <summary>
	/// Built once by Init; list row indices index straight into this array.
	/// </summary>
	ColourItem[] availableColours;
	
	int originalColour;
	
	public GameObject payGrp;
	public AltButtonJuice2 payBtn;
	
	public float unselectedScale = 0.18f, selectedScale = 0.25f;

	public RectTransform[] tabs;
    public void RecordInstance() {instance = this;}
	
	public void Init()
	{
		originalHair = ManagerSingleton<InventoryManager>.I().hair;
		originalFacialHair = ManagerSingleton<InventoryManager>.I().facialHair;
		
		originalHairColour = ManagerSingleton<InventoryManager>.I().hairColor;
		originalFacialHairColour = ManagerSingleton<InventoryManager>.I().facialHairColour;
				
		// Library items are keyed by "Colour" plus the colour number, so colour 4 looks up
		// "Colour4".
		CollectableItem item = FullItemLibrary.Get().GetItem("Colour" + originalHairColour.ToString());
		
		// Logs the colours worn on opening as collected, but only where the library has an item
		// for them.
		if(item!=null)
			ManagerSingleton<Stats.Statistics>.I().LogCollectionOfItem(item, 1);

		CollectableItem item2 = FullItemLibrary.Get().GetItem("Colour" + originalFacialHairColour.ToString());
		
		if(item2!=null)
			ManagerSingleton<Stats.Statistics>.I().LogCollectionOfItem(item2, 1);
		
		changingFacialHair = false;
			
		availableColours = GetHairColours();
		
		hairList.renderDelegate += RenderColourItem;
		hairList.selectDelegate += this.SelectColour;
		hairList.submitDelegate += this.SubmitColour;
		// Callbacks are attached before FillList, so the rows it creates are drawn by
		// RenderColourItem.
		hairList.FillList(availableColours.Length);
		
		gummiesIcon.Render(GraphicsLibrary.Get().gummiesMesh, GraphicsLibrary.Get().justForGummies);
		// The balance is inserted by replacing the letter x in the library's price text.
		playerMoney.text = GraphicsLibrary.Get().gummigigiesPriceText.Replace("x", ManagerSingleton<InventoryManager>.I().money.ToString());
	}
	public override void OnPanelIsClosing()
	{
		foreach(RenderUIMesh msh in GetComponentsInChildren<RenderUIMesh>())
		{
			msh.End();
		}
	}
	
	ColourItem[] GetHairColours()
	{
		List<ColourItem> hairColours = new List<ColourItem>();
		
		// Only shop entries whose runtime type is exactly ColourItem are taken, so subclasses of
		// ColourItem are skipped.
		for(int i =0; i < ManagerSingleton<ShopManager>.I().hairShop.availableItems.Length; i++)
		{
			if(ManagerSingleton<ShopManager>.I().hairShop.availableItems[i].item.GetType() == typeof(ColourItem))
			{
				hairColours.Add(ManagerSingleton<ShopManager>.I().hairShop.availableItems[i].item as ColourItem);
			}
		}
		
		hairColours = HelperMonkey.ClearDuplicates(hairColours);
			
		return hairColours.ToArray();
	}
	
	/// <summary>
	/// The row index is not used: SelectColour has already written the highlighted colour into the
	/// inventory, so ownership is checked on the colour now worn in the current mode.
	/// </summary>
	void SubmitColour(int index, Transform root)
	{		
		int hairColourToCheck = changingFacialHair ? ManagerSingleton<InventoryManager>.I().facialHairColour : ManagerSingleton<InventoryManager>.I().hairColor;
		if(ManagerSingleton<Stats.Statistics>.I().PlayerHasOwnedThis(FullItemLibrary.Get().GetItem("Colour" + hairColourToCheck.ToString())))
		{
			HairLauncher.didChangeHair = true;
			BeginClose();
		}
		else
		{
			// The price is truncated to an int here and again in the dialog text and in Pay.
			int price = (int)NumberLibrary.Get().priceOfHairColour;
			
			if(ManagerSingleton<InventoryManager>.I().money >= price)
			{
				UI_ConfirmationDialog confirmation = ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>();
				// The amount in the message comes from priceOfHairColour, which Replace puts in
				// place of the 300 in the text.
				confirmation.Init("Purchase new colour for <color=purple>300 gummies</color>?".Replace("300", ((int)NumberLibrary.Get().priceOfHairColour).ToString()), 0, false);
				// The purchase only happens if the player confirms, which calls Pay.
				confirmation.action += Pay;
			}
			else
			{
				UIManager.I().GetPanel<UI_InfoDialog>().ShowText("you need more gummies!", true);
			}
		
		}
	}
	
	public void Pay()
	{
		HairLauncher.didChangeHair = true;
		BeginClose();
		// The charge and the collection log use the colour now in the inventory, which is the one
		// previewed at submit time.
		ManagerSingleton<InventoryManager>.I().DepleteMoney((int)NumberLibrary.Get().priceOfHairColour, PurchaseHook.Currency.gummies);
		
		int hairColourToCheck = changingFacialHair ? ManagerSingleton<InventoryManager>.I().facialHairColour : ManagerSingleton<InventoryManager>.I().hairColor;
		ManagerSingleton<Stats.Statistics>.I().LogCollectionOfItem(FullItemLibrary.Get().GetItem("Colour" + hairColourToCheck.ToString()), 1);
	}
	
	void SelectColour(int index, Transform root)
	{
		if(changingFacialHair)
		{
			// Writes the inventory at once, so highlighting a row is a live preview rather than a
			// commit.
			ManagerSingleton<InventoryManager>.I().facialHairColour = availableColours[index].colour;
		}
		else
		{
			ManagerSingleton<InventoryManager>.I().hairColor = availableColours[index].colour;
		}
		
		UpdateHairs();
	}
	
	void ModeChange()
	{
		// Both colours go back to their opening values, so a preview not yet confirmed is lost
		// when the tab changes.
		ManagerSingleton<InventoryManager>.I().facialHairColour = originalFacialHairColour;
		ManagerSingleton<InventoryManager>.I().hairColor = originalHairColour;
		
		UpdateHairs();
		
		// The active tab (index 1 when editing facial hair, otherwise 0) scales to full size and
		// the other shrinks to 0.9, both over 0.3 seconds and independent of time scale.
		tabs[changingFacialHair ? 1 : 0].ZKlocalScaleTo(Vector3.one, 0.3f).setIsTimeScaleIndependent().setEaseType(EaseType.SineIn).start();
		tabs[changingFacialHair ? 0 : 1].ZKlocalScaleTo(Vector3.one * 0.9f, 0.3f).setIsTimeScaleIndependent().setEaseType(EaseType.SineIn).start();
		
		tabs[changingFacialHair ? 0 : 1].GetComponentInChildren<TMP_Text>().color = HelperMonkey.HexToColor(0x43339A);
		tabs[changingFacialHair ? 1 : 0].GetComponentInChildren<TMP_Text>().color = Color.white;
		
		HelperMonkey.I().PopThis(tabs[changingFacialHair ? 1 : 0].transform.Find("pop") as RectTransform, false, 1f);
		
		tabs[changingFacialHair ? 1 : 0].transform.Find("pop").GetComponent<Image>().color = HelperMonkey.HexToColor(0x62B7FF);
		tabs[changingFacialHair ? 0 : 1].transform.Find("pop").GetComponent<Image>().color = HelperMonkey.HexToColor(0x5162D0);
		
	}
	
	public void ClickedTab(RectTransform tabRect)
	{
		// Clicking the tab that is already active does nothing; only a real switch flips the mode
		// and runs ModeChange.
		if(tabRect == tabs[0])
		{
			if(changingFacialHair)
			{
				changingFacialHair = !changingFacialHair;
				ModeChange();
			}
		}
		else
		{
			if(!changingFacialHair)
			{
				changingFacialHair = !changingFacialHair;
				ModeChange();
			}		
		}
	}
	
	void Update()
	{
		if(closing)
			return;
		
		// The preview character is drawn before the modal checks, so it stays visible while a
		// confirmation or newer modal is open.
		UIPlayer.I().BeDrawn(playerHook);
		
		if(UI_ConfirmationDialog.instance!=null)
		{
			return;
		}
		
		if(ManagerSingleton<UIManager>.I().NewerModalsExist(this))
			return;
			
		InputController con;
		Rewired.Player player;
		InputController.GetInputObjects(out con, out player);
		
		// Either hot-item direction toggles between the two modes.
		if(con.HotItemUp(player) || con.HotItemDown(player))
		{
			changingFacialHair = !changingFacialHair;
			ModeChange();
		}
		if (con.CancelBtn(player))
		{
			// Cancel also puts back the hair and facial hair meshes and clears didChangeHair
			// before closing.
			ManagerSingleton<InventoryManager>.I().hairColor = originalHairColour;
			ManagerSingleton<InventoryManager>.I().facialHairColour = originalFacialHairColour;
			ManagerSingleton<InventoryManager>.I().facialHair = originalFacialHair;
			ManagerSingleton<InventoryManager>.I().hair = originalHair;
			
			HairLauncher.didChangeHair = false;
			
			UpdateHairs();
			
			BeginClose();
		}
	}
	
	void UpdateHairs()
	{
		UIPlayer.playerCreator.UpdateHair();
	} 
	
	public void RenderColourItem(int index, Transform root)
	{
		availableColours[index].DisplayName(false);

		bool hasItem = ManagerSingleton<Stats.Statistics>.I().PlayerHasOwnedThis(availableColours[index]);
		
		
		// The row of the hair colour worn on opening shows as current, with an empty button label.
		bool isSelected = (availableColours[index].colour == originalHairColour);
		
		if(isSelected)
			hasItem = true;
		
		root.Find("btn").GetComponent<Image>().sprite = isSelected ? currentSprite : notCurrentSprite;
		root.Find("btn/owned").gameObject.SetActive(hasItem);
		root.Find("btn/price").gameObject.SetActive(!hasItem);
		// Every row shows the same price, taken from priceOfHairColour.
		root.Find("btn/price/priceText").GetComponent<TMP_Text>().text = NumberLibrary.Get().priceOfHairColour.ToString();
		
		// The worn row gets an empty label, owned rows "wear" and others "buy".
		string buttonText = isSelected ? "" : hasItem ? "wear" : "buy";
		
		root.Find("btn").GetComponent<ToolTippableUI>().aButton = buttonText;
		
		// sprayBottleMeshes is indexed by the colour number itself, so colour 4 uses
		// sprayBottleMeshes[4].
		root.GetComponentInChildren<RenderUIMesh>().Render(GraphicsLibrary.Get().sprayBottleMeshes[availableColours[index].colour], GraphicsLibrary.Get().hairMaterial);       
	} 

}
