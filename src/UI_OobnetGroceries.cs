/*
 * Oobnet shop page for groceries. It shows a fixed set of six items looked up by UUID, under a
 * single All category, through the shared list's render and submit delegates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_OobnetGroceries : UI_OobnetShop, IRecordInstance
{
    public static UI_OobnetGroceries instance;

    public void RecordInstance()
    {
        instance = this;
    }

    public override void Init()
    {
        shopCategories = new DisplayCategory[] {
            new DisplayCategory("All", true),
        };

        base.Init();

        UpdateAddressBar(UI_Oobnet_Purchase.groceryAddress.ToString());

        allItemsArray = GetAllGroceries();
        allItemsArray = FilterShopAvailability(allItemsArray);

        currentItemsArray = allItemsArray;

        list.renderDelegate += RenderItem;
        list.submitDelegate += SubmitItem;

        UpdateItems();
    }

    /// <summary>
    /// Returns the given list unchanged, so every looked-up grocery is shown.
    /// </summary>
    List<CollectableItem> FilterShopAvailability(List<CollectableItem> srcList)
    {
        return srcList;
    }
    /// <summary>
    /// Records the row's Selectable as prevSelected, then the row's shop item attempts the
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


    /// <summary>
    /// Items are added in the listed order, and the list always has six entries, each being
    /// whatever GetItemByUUID returns for that id.
    /// </summary>
    public static List<CollectableItem> GetAllGroceries()
    {
        List<CollectableItem> groceries = new List<CollectableItem>();

        groceries.Add(FullItemLibrary.Get().GetItemByUUID("bdefec37a3457bd4bb52effbeccbb150"));
        groceries.Add(FullItemLibrary.Get().GetItemByUUID("4bcee9371a4634362aef44217206d29f"));
        groceries.Add(FullItemLibrary.Get().GetItemByUUID("f62115799a4fedb44a02d86f61e1a900"));
        groceries.Add(FullItemLibrary.Get().GetItemByUUID("ec45f1b477561d441a3cb8e054d99431"));
        groceries.Add(FullItemLibrary.Get().GetItemByUUID("f324d1c29989d0f42a7b4ba562493022"));
        groceries.Add(FullItemLibrary.Get().GetItemByUUID("201786afce2cb1049b7afa060310af8f"));

        return groceries;
    }
}
