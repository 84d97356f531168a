/*
 * Oobnet shop page for furniture and home decoration. It gathers PlaceableItem and DecorativeItem
 * entries tagged furniture, interiorDecor or exteriorDecor, drops those tagged excluded, legacy or
 * WIP, and keeps those for which ShopManager.ManatweeAvailability is not -1. The results are shown
 * through the shared list's render and submit delegates. Its categories mix PlaceableItem
 * furniture categories with DecorativeItem ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_OobnetFurniture : UI_OobnetShop, IRecordInstance
{
    public static UI_OobnetFurniture instance;

    public void RecordInstance()
    {
        instance = this;
    }

    public override void Init()
    {
        Debug.Log("Where come from");
        // Twelve PlaceableItem categories follow All, then three DecorativeItem categories.
        shopCategories = new DisplayCategory[] {
            new DisplayCategory("All", true),
            new DisplayCategory("Rug", PlaceableItem.FurnitureCategory.Rug),
            new DisplayCategory("Bed", PlaceableItem.FurnitureCategory.Bed),
            new DisplayCategory("Lamp", PlaceableItem.FurnitureCategory.Lamp),
            new DisplayCategory("Chair", PlaceableItem.FurnitureCategory.Chair),
            new DisplayCategory("Decoration", PlaceableItem.FurnitureCategory.Decoration),
            new DisplayCategory("Plants", PlaceableItem.FurnitureCategory.Plants),
            new DisplayCategory("Table", PlaceableItem.FurnitureCategory.Table),
            new DisplayCategory("Bookshelf", PlaceableItem.FurnitureCategory.Bookshelf),
            new DisplayCategory("Chest", PlaceableItem.FurnitureCategory.Chest),
            new DisplayCategory("Sofa", PlaceableItem.FurnitureCategory.Sofa),
            new DisplayCategory("Cabinet", PlaceableItem.FurnitureCategory.Cabinet),
            new DisplayCategory("Kitchen", PlaceableItem.FurnitureCategory.Kitchen),

            new DisplayCategory("Paint", DecorativeItem.DecorativeCategory.Paint),
            new DisplayCategory("Wallpaper", DecorativeItem.DecorativeCategory.Wallpaper),
            new DisplayCategory("Flooring", DecorativeItem.DecorativeCategory.Flooring),
        };

        base.Init();
        
        UpdateAddressBar(UI_Oobnet_Purchase.furnitureAddress.ToString());

        // The full catalogue pass runs first, then the availability filter; currentItemsArray
        // starts as the whole filtered list.
        allItemsArray = GetAllFurniture();
        allItemsArray = FilterShopAvailability(allItemsArray);

        currentItemsArray = allItemsArray;

        list.renderDelegate += RenderItem;
        list.submitDelegate += SubmitItem;

        UpdateItems();
    }

    /// <summary>
    /// An item is kept unless ManatweeAvailability returns -1; order is kept, and an empty input
    /// gives an empty list.
    /// </summary>
    List<CollectableItem> FilterShopAvailability(List<CollectableItem> srcList)
    {
        List<CollectableItem> retList = new List<CollectableItem>();
        for (int i = 0; i < srcList.Count; i++)
        {
            if (ManagerSingleton<ShopManager>.I().ManatweeAvailability(srcList[i]) != -1)
            {
                retList.Add(srcList[i]);
            }
        }

        return retList;
    }

    /// <summary>
    /// Records the row's Selectable in prevSelected before the row's shop item attempts the
    /// purchase.
    /// </summary>
    void SubmitItem(int index, Transform root)
    {
        prevSelected = root.transform.GetComponentInChildren<Selectable>().gameObject;
        root.GetComponent<UI_OobnetShopItem>().AttemptBuy(this);
    }

    /// <summary>
    /// Sets up the row from currentItemsArray[index] with its owned count.
    /// </summary>
    public void RenderItem(int index, Transform root)
    {
        root.GetComponent<UI_OobnetShopItem>().Setup(
            currentItemsArray[index],
            GetOwnedCount(currentItemsArray[index]),
            this);
    }

    public override void UpdateItems()
    {
        base.UpdateItems();
    }


    /// <summary>
    /// Types are compared exactly, so subclasses of PlaceableItem or DecorativeItem are skipped. An
    /// item must have none of the three blocking tags and at least one of furniture, interiorDecor
    /// or exteriorDecor. For example, a PlaceableItem tagged only furniture is added, but one
    /// tagged furniture and WIP is not.
    /// </summary>
    public static List<CollectableItem> GetAllFurniture()
    {
        List<CollectableItem> furniture = new List<CollectableItem>();

        for (int i = 0; i < FullItemLibrary.Get().items.Length; i++)
        {
            CollectableItem ci = FullItemLibrary.Get().items[i];

            if ( ci.GetType() == typeof(PlaceableItem) || ci.GetType() == typeof(DecorativeItem) )
            {
                if (!ci.IsTaggedAs_DontCache(ItemTag.excludeFromOobnet)
                    && !ci.IsTaggedAs_DontCache(ItemTag.legacyItem)
                    && !ci.IsTaggedAs_DontCache(ItemTag.WIP)
                )
                {
                    if ( ci.IsTaggedAs_DontCache(ItemTag.furniture)
                        || ci.IsTaggedAs_DontCache(ItemTag.interiorDecor)
                        || ci.IsTaggedAs_DontCache(ItemTag.exteriorDecor))
                    {
                        furniture.Add(ci);
                    }
                }
            }
        }

        return furniture;
    }
}
