/*
 * Oobnet shop page for clothing. It collects each WearableItem that is not tagged excluded, legacy
 * or WIP, keeps those that ShopManager reports as available, and shows them through the shared
 * list's render and submit delegates. Categories are assigned before base.Init runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_OobnetClothes : UI_OobnetShop, IRecordInstance
{
    public static UI_OobnetClothes instance;

    public void RecordInstance()
    {
        instance = this;
    }

    public override void Init()
    {
        shopCategories = new DisplayCategory[] {
            new DisplayCategory("All", true),
            new DisplayCategory("Shirt", WearableItem.ClothingCategory.Shirt),
            new DisplayCategory("Pants", WearableItem.ClothingCategory.Pants),
            new DisplayCategory("Outfit", WearableItem.ClothingCategory.Outfit),
            new DisplayCategory("Shoes", WearableItem.ClothingCategory.Shoes),
            new DisplayCategory("Backpack", WearableItem.ClothingCategory.Backpack),
            new DisplayCategory("Accessory", WearableItem.ClothingCategory.Accessory)
            };
        
        base.Init();

        UpdateAddressBar(UI_Oobnet_Purchase.clothingAddress.ToString());

        // The catalogue pass runs first and the availability filter second; currentItemsArray
        // starts as the whole filtered list.
        allItemsArray = GetAllClothes();
        allItemsArray = FilterShopAvailability(allItemsArray);

        currentItemsArray = allItemsArray;

        list.renderDelegate += RenderItem;
        list.submitDelegate += SubmitItem;
        UpdateItems();
    }

    /// <summary>
    /// An item is dropped only when KibbonbonAvailability returns -1; order is kept, and an empty
    /// input gives an empty list.
    /// </summary>
    List<CollectableItem> FilterShopAvailability(List<CollectableItem> srcList)
    {
        List<CollectableItem> retList = new List<CollectableItem>();
        for (int i=0; i < srcList.Count; i++)
        {
            if (ManagerSingleton<ShopManager>.I().KibbonbonAvailability(srcList[i]) != -1)
            {
                retList.Add(srcList[i]);
            }
        }

        return retList;
    }

    /// <summary>
    /// Stores the row's Selectable as prevSelected, then the row's shop item attempts the purchase
    /// with this page.
    /// </summary>
    void SubmitItem(int index, Transform root)
    {
        prevSelected = root.transform.GetComponentInChildren<Selectable>().gameObject;
        root.GetComponent<UI_OobnetShopItem>().AttemptBuy(this);
    }

    /// <summary>
    /// Fills the row from currentItemsArray[index] and its count from GetOwnedCount.
    /// </summary>
    public void RenderItem(int index, Transform root)
    {
        root.GetComponent<UI_OobnetShopItem>().Setup(
            currentItemsArray[index],
            GetOwnedCount(currentItemsArray[index]),
            this);
    }


    /// <summary>
    /// GetType is compared to WearableItem exactly, so instances of any subclass are not included.
    /// </summary>
    public static List<CollectableItem> GetAllClothes()
    {
        List<CollectableItem> clothes = new List<CollectableItem>();

        for (int i = 0; i < FullItemLibrary.Get().items.Length; i++)
        {
            CollectableItem ci = FullItemLibrary.Get().items[i];

            if (ci.GetType() == typeof(WearableItem))
            {
                if ( ! ci.IsTaggedAs_DontCache(ItemTag.excludeFromOobnet)
                    && !ci.IsTaggedAs_DontCache(ItemTag.legacyItem)
                    && !ci.IsTaggedAs_DontCache(ItemTag.WIP)
                )
                {
                    clothes.Add(ci);
                }
            }
        }

        return clothes;
    }
}
