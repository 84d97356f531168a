using TMPro;
using UnityEngine;

/// <summary>
/// One row of a browser shop's list: the item's icon, name and price, how many the player owns, and whether it
/// is an online exclusive. Clothes and decor are had once, so an owned one is sold out.
/// </summary>
public class UI_OobnetShopItem : MonoBehaviour
{
    public RenderUIMesh icon;
    public TMP_Text nameText;
    public TMP_Text priceText;
    public TMP_Text ownedText;
    public GameObject exclusiveTag;

    CollectableItem item;
    int owned;

    public void Setup(CollectableItem newItem, int ownedAmount, UI_OobnetShop shop)
    {
        item = newItem;
        owned = ownedAmount;

        nameText.text = item.DisplayName();

        string price = item.OobnetPrice().ToString();
        if (item.OobnetPrice() > ManagerSingleton<InventoryManager>.I().money)
        {
            price = GraphicsLibrary.Get().HighlightRichText(price, "#ff4343");
        }
        priceText.text = IsSoldOut() ? UI_Oobnet_Purchase.soldOut.ToString() : price;

        ownedText.gameObject.SetActive(owned >= 1);
        ownedText.text = UI_Oobnet_Purchase.ownedAmt.ToString(owned.ToString());

        exclusiveTag.SetActive(shop.GetItemSupplier(item) == null);

        if (item.useReplacementTexture)
        {
            icon.Render(item.GetUIMesh(true), null, item.replacementTexture);
        }
        else
        {
            icon.Render(item.GetUIMesh(true), GraphicsLibrary.Get().biggerSwatch);
        }
        item.SpecialMeshRender(icon.GetRendereredMesh());
    }

    bool IsSoldOut()
    {
        return owned >= 1 && (item is WearableItem || item is DecorativeItem);
    }

    /// <summary>
    /// Opens the buy popup for the row's item, or tells the player it is sold out.
    /// </summary>
    public void AttemptBuy(UI_OobnetShop shop)
    {
        if (IsSoldOut())
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(UI_Oobnet_Purchase.soldOut.ToString());
            return;
        }
        ManagerSingleton<UIManager>.I().GetPanel<UI_Oobnet_Purchase>().Init(item, shop, owned);
    }
}
