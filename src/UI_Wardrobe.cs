/*
 * Lets the player put clothing on and take it off while a preview of the player character is drawn
 * at playerHook. Init hooks the list callbacks, fills the worn-items list and builds seven
 * category tabs, reopening on the static lastTab. Each tab change filters clothingInventory into
 * wardrobe, which the wardrobe callbacks index into. Wearing or removing goes through
 * InventoryManager, and then Refresh redraws both lists and resizes the worn panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_Wardrobe : UI_Panel, IRecordInstance
{
	public static UI_Wardrobe instance;
	
	public Transform playerHook;
	public ListBehaviourHandler wardrobeLbh;
	public ListBehaviourHandler wornItemsLbh;
	public List<WearableItem> wardrobe;
	public RectTransform wornItemRoot;
	public UI_Tabs tabs;

	public delegate bool ItemFilterDelegate(WearableItem itm);

	/// <summary>
	/// Filled by LocalizeStrings. Both are read whenever list entries are drawn, so it must have
	/// run first.
	/// </summary>
	private static TextObject wearTooltip;
	private static TextObject removeTooltip;

	/// <summary>
	/// Static, so the chosen tab carries over to the next time the wardrobe opens.
	/// </summary>
	public static int lastTab;

	public GameObject wearEffect;

	public void RecordInstance()
	{
		instance = this;
	}

	void Awake()
	{
		UIManager.I().GetPanel<UI_GenericModal>(null, 3);
	}

	public static void LocalizeStrings()
	{
		wearTooltip = TextObject.Create("UI_Misc/wearClothingTooltip", "wear", "");
		removeTooltip = TextObject.Create("UI_Misc/removeClothingTooltip", "remove", "");
	}

    public void Init()
	{
		// Each worn item is passed to SendToClothingInventory before the list is read.
		for (int i = 0; i < InventoryManager.I().wornItems.Count; i++)
		{
			InventoryManager.I().SendToClothingInventory(InventoryManager.I().wornItems[i]);
		}

		// Starts as the inventory list itself; ChangedTab replaces it with filtered copies.
		wardrobe = InventoryManager.I().clothingInventory;

        wardrobeLbh.renderDelegate += DrawWardrobeItem;
        wardrobeLbh.selectDelegate += SelectWardrobeItem;
		wardrobeLbh.deselectDelegate += DeselectWardrobeItem;
		wardrobeLbh.submitDelegate += SubmitWardrobeItem;

        wornItemsLbh.renderDelegate += DrawWornItem;
        wornItemsLbh.submitDelegate += SubmitWornItem;

		wornItemsLbh.FillList(InventoryManager.I().wornItems.Count);
		// The height is 40 plus 90 per worn item, clamped to 130–10000. No items gives 130, and
		// three gives 310.
		wornItemRoot.sizeDelta = new Vector2(106, Mathf.Clamp(40 + InventoryManager.I().wornItems.Count * 90, 130, 10000));

		tabs.Fill(new string[]{
			TextObject.Create("UI_Misc/wardrobe_allTab", "all", "").ToString(), 
			TextObject.Create("UI_Misc/wardrobe_shirtsTab", "shirts", "").ToString(), 
			TextObject.Create("UI_Misc/wardrobe_bottomsTab", "bottoms", "").ToString(),
			TextObject.Create("UI_Misc/wardrobe_outfitsTab", "outfits", "").ToString(),
			TextObject.Create("UI_Misc/wardrobe_shoesTab", "shoes", "").ToString(),
			TextObject.Create("UI_Misc/wardrobe_backpacksTab", "backpacks", "").ToString(),
			TextObject.Create("UI_Misc/wardrobe_accTab", "accessories", "").ToString()
			});
		tabs.tabChanged += ChangedTab;
		// Submits the remembered tab so the list opens on that category.
		tabs.SubmitTab(lastTab, tabs.lbh.uiList.items[lastTab].transform);
    }

    void SelectWardrobeItem(int index, Transform root)
	{
		// Indexes wardrobe, so the index matches the filtered list and not the full inventory.
		UIManager.I().GetPanel<UI_FloatingItemDescriber>().Position(root.GetComponentInChildren<AltButtonJuice2>().transform).Mode_None().DescribeThis(wardrobe[index]);
	}

	void DeselectWardrobeItem(int index, Transform root)
	{
		UI_FloatingItemDescriber.instance?.BeginClose();
	}

	void ChangedTab(int index, Transform root)
	{
		lastTab = index;
		// Index 0 keeps every item; an index outside 0–6 leaves wardrobe unchanged.
		switch(index)
		{
			case 0:
				wardrobe = FilterList(InventoryManager.I().clothingInventory, EmptyFilter);
			break;
			case 1:
				wardrobe = FilterList(InventoryManager.I().clothingInventory, ItemIsShirt);
			break;
			case 2:
				wardrobe = FilterList(InventoryManager.I().clothingInventory, IsPants);
			break;
			case 3:
				wardrobe = FilterList(InventoryManager.I().clothingInventory, IsOutfit);
			break;
			case 4:
				wardrobe = FilterList(InventoryManager.I().clothingInventory, ItemIsShoes);
			break;
			case 5:
				wardrobe = FilterList(InventoryManager.I().clothingInventory, ItemIsBackpack);
			break;
			case 6:
				wardrobe = FilterList(InventoryManager.I().clothingInventory, IsAccessory);
			break;
		}
		wardrobeLbh.FillList(wardrobe.Count);

		// An empty category closes the floating description and skips selection.
		if(wardrobe.Count == 0)
		{
			UI_FloatingItemDescriber.CloseIfInstanced();
			return;
		}

		// Without a mouse, the first entry is selected and described right away.
		if(MetaManager.I().ControlScheme() != DeveloperSettings.ControlScheme.keyboardAndMouse)
		{
			SelectWardrobeItem(0, wardrobeLbh.uiList.items[0].transform);
			wardrobeLbh.TryToSelectIndex_FallBacktoClosest(0);
		}
	}

	bool IsAccessory(WearableItem itm)
	{
		return itm.IsAccessory();
	}

	bool IsPants(WearableItem itm)
	{
		return itm.IsPants();
	}

	bool ItemIsShoes(WearableItem itm)
	{
		return itm.IsShoes();
	}

	bool ItemIsBackpack(WearableItem itm)
	{
		return itm.IsBackpack();
	}

	bool EmptyFilter(WearableItem itm)
	{
		return true;
	}

	bool ItemIsShirt(WearableItem itm)
	{
		return itm.IsShirt();
	}

	bool IsOutfit(WearableItem itm)
	{
		return itm.IsOutfit();
	}

	/// <summary>
	/// Returns a new list in source order; the source is not changed.
	/// </summary>
	List<WearableItem> FilterList(List<WearableItem> list, ItemFilterDelegate filter)
	{
		List<WearableItem> filtered = new List<WearableItem>();

		for (int i = 0; i < list.Count; i ++)
		{
			if (filter.Invoke(list[i]))
			{
				filtered.Add(list[i]);
			}
		}

		return filtered;
	}

	/// <summary>
	/// Closing the wardrobe also closes the modal and floating description panels.
	/// </summary>
	public override void OnPanelIsClosing()
	{
		UI_GenericModal.CloseIfInstanced();

		UI_FloatingItemDescriber.CloseIfInstanced();
	}

    /// <summary>
    /// Submitting toggles the item: worn items are removed, others are worn. The clothing statistic
    /// is logged only when wornItems contains the item after WearItem.
    /// </summary>
    public void SubmitWardrobeItem(int index, Transform root)
	{
		if (InventoryManager.I().wornItems.Contains(wardrobe[index]))
		{
			UnwearItem(wardrobe[index]);
			return;
		}

		WearItem(wardrobe[index]);
		if (InventoryManager.I().wornItems.Contains(wardrobe[index]))
			Stats.Statistics.I().LogAction(Stats.ActionType.changeClothing, 1);
	}

    /// <summary>
    /// The index here is into wornItems, not the filtered wardrobe.
    /// </summary>
    public void SubmitWornItem(int index, Transform root)
    {
        UnwearItem(InventoryManager.I().wornItems[index]);
    }

    void UnwearItem(WearableItem itm)
	{
		InventoryManager.I().UnWearItem(itm);
		Refresh();
	}

	public void DrawWardrobeItem(int index, Transform root)
	{
		var isWorn = InventoryManager.I().wornItems.Contains(wardrobe[index]);

		var item = wardrobe[index];

		var icon = item == null ? null : item.Sprite;
		var image = root.Find("btn/icon").GetComponent<Image>();
		image.gameObject.SetActive(true);
		image.sprite = icon;

		var tt = root.GetComponentInChildren<ToolTippableUI>();
		tt.aButton = isWorn ? removeTooltip.ToString() : wearTooltip.ToString();
		tt.xButton = "";

		root.Find("check").gameObject.SetActive(isWorn);

		// Forces a tooltip refresh whenever the first entry is drawn.
		if (index == 0)
		{
			UI_Tooltip.ForceRefresh_S();
		}
	}

	public void DrawWornItem(int index, Transform root)
	{
		var item = InventoryManager.I().wornItems[index];
		var icon = item == null ? null : item.Sprite;
		var image = root.Find("btn/icon").GetComponent<Image>();
		image.gameObject.SetActive(true);
		image.sprite = icon;

		var tt = root.GetComponentInChildren<ToolTippableUI>();
		tt.aButton = removeTooltip.ToString();
		tt.xButton = "";
	}

	public static void RefreshIfInstanced()
	{
		if (instance != null)
		{
			instance.Refresh();
		}	
	}

	public static void CloseIfInstanced()
	{
		if (instance != null)
		{
			if (!instance.closing)
			{
				instance.BeginClose();
			}
		}	
	}

	void Refresh()
	{
		// A null wardrobe draws an empty list.
		wardrobeLbh.FillList(wardrobe == null ? 0 : wardrobe.Count);
		wornItemsLbh.FillList(InventoryManager.I().wornItems.Count);

		wornItemRoot.sizeDelta = new Vector2(106, Mathf.Clamp(40 + InventoryManager.I().wornItems.Count * 90, 130, 10000));
	}

	InventoryContainer Inv()
	{
		return InventoryManager.PlayerInv();
	}

	void DrawPlayer()
	{
	}

	/// <summary>
	/// The preview is hidden while the panel opens or closes and drawn at playerHook otherwise.
	/// Cancel input closes the panel.
	/// </summary>
	private void Update()
	{
		if (closing || opening)
		{
			UIPlayer.I().BeHidden();
			return;
		}

		UIPlayer.I().BeDrawn(playerHook);

		InputController.GetInputObjects(out InputController input, out Rewired.Player player);

		if (input.CancelBtn(player))
		{
			BeginClose();
		}
	}

	/// <summary>
	/// If InventoryManager refuses the item, no effect plays and the lists are not redrawn.
	/// </summary>
	public void WearItem(WearableItem wi)
	{
		if(!InventoryManager.I().WearItem(wi))
		{
			return;
		}

		UIPlayer.I().ParticleEffect(wearEffect);
		Refresh();
	}
}
