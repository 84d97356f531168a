using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shop page of the browser (furniture, clothes, groceries): the items it sells, in a list under category
/// tabs. A subclass sets shopCategories before Init, then fills allItemsArray and hooks the list's delegates.
/// </summary>
public class UI_OobnetShop : UI_OobnetPage
{
    public ListBehaviourHandler list;
    public UI_Tabs categoryTabs;

    [System.NonSerialized]
    public DisplayCategory[] shopCategories = new DisplayCategory[0];

    /// <summary>
    /// Everything the shop sells; currentItemsArray is the part of it shown under the chosen tab.
    /// </summary>
    [System.NonSerialized]
    public List<CollectableItem> allItemsArray = new List<CollectableItem>();
    [System.NonSerialized]
    public List<CollectableItem> currentItemsArray = new List<CollectableItem>();

    /// <summary>
    /// The row submitted last; it gets the selection back once the buy popup has gone.
    /// </summary>
    [System.NonSerialized]
    public GameObject prevSelected;

    int currentCategory;

    public override void Init()
    {
        base.Init();

        currentCategory = 0;
        string[] names = new string[shopCategories.Length];
        for (int i = 0; i < shopCategories.Length; i++)
        {
            names[i] = shopCategories[i].name;
        }
        categoryTabs.tabChanged += CategoryChanged;
        categoryTabs.Fill(names);
        // The first tab ("All") is chosen; the subclass shows its items once it has them.
        if (names.Length > 0)
        {
            categoryTabs.SelectTab(0);
        }
    }

    void CategoryChanged(int index, Transform root)
    {
        currentCategory = index;
        UpdateItems();
    }

    /// <summary>
    /// Shows the items of the chosen category. Items a lookup did not find (null) are left out.
    /// </summary>
    public virtual void UpdateItems()
    {
        List<CollectableItem> shown = new List<CollectableItem>();
        DisplayCategory category = currentCategory < shopCategories.Length ? shopCategories[currentCategory] : null;
        for (int i = 0; i < allItemsArray.Count; i++)
        {
            CollectableItem item = allItemsArray[i];
            if (item == null)
            {
                continue;
            }
            if (category == null || category.Includes(item))
            {
                shown.Add(item);
            }
        }
        currentItemsArray = shown;
        list.FillList(currentItemsArray.Count);
        list.TryToSelectIndex_FallBacktoClosest(0);
    }

    /// <summary>
    /// How many of the item the player has: clothes in the wardrobe or worn, anything else in the pockets or
    /// among the furniture and decor.
    /// </summary>
    public int GetOwnedCount(CollectableItem item)
    {
        InventoryManager im = ManagerSingleton<InventoryManager>.I();
        WearableItem wear = item as WearableItem;
        if (wear != null)
        {
            return CountIn(im.clothingInventory, wear) + CountIn(im.wornItems, wear);
        }

        int count = InventoryManager.PlayerInv().NumberOfThisItem(item);
        if (im.furnitureInventory != null)
        {
            count += im.furnitureInventory.NumberOfThisItem(item);
        }
        if (im.decorInventory != null)
        {
            count += im.decorInventory.NumberOfThisItem(item);
        }
        return count;
    }

    static int CountIn(List<WearableItem> items, WearableItem wear)
    {
        if (items == null)
        {
            return 0;
        }
        int count = 0;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] == wear)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// The pack of a shop that the item comes from; null for an online exclusive.
    /// </summary>
    public ShopPack GetItemSupplier(CollectableItem item)
    {
        return ManagerSingleton<ShopManager>.I().GetItemSupplier(item);
    }

    void Update()
    {
        if (prevSelected != null && UI_Oobnet_Purchase.instance == null)
        {
            ManagerSingleton<InputController>.I().SelectThis(prevSelected);
            prevSelected = null;
        }
    }

    public override void OnPanelIsClosing()
    {
        base.OnPanelIsClosing();
        // The rows' item meshes go with the page.
        foreach (RenderUIMesh icon in GetComponentsInChildren<RenderUIMesh>(true))
        {
            icon.End();
        }
    }
}
