/*
 * Shows the purchase popup for one shop item and carries out the sale. Init is given the item, the
 * shop and the owned count; it builds the address bar, rendered icon, price, funds and supplier
 * text, and stores the item, the shop and whether the player can afford it. Buy reads that stored
 * state to take the money, give the item, log stats, refresh the shop list, close the popup and
 * raise the purchase event and alert. The static text objects are null until LocalizeStrings has
 * run.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;

public class UI_Oobnet_Purchase : UI_OobnetPage, IRecordInstance
{
    public static UI_Oobnet_Purchase instance;

    /// <summary>
    /// Set by Init and used by Buy, so Init must run before Buy.
    /// </summary>
    CollectableItem purchaseItem;
    [System.Serializable]
    public class PurchaseWindow
    {
        public TMP_Text nameText;
        public TMP_Text supplierText;
        public TMP_Text priceText;
        public TMP_Text moneyText;
        public RenderUIMesh icon;
        public TMP_Text youOwnAmount;
    }
    public PurchaseWindow purchasePanel;
    UI_OobnetShop shopUI;
    /// <summary>
    /// Worked out once in Init from the price and the money at that time, and not checked again in
    /// Buy.
    /// </summary>
    bool canAfford;

    #region LOC
    public static TextObject exclusive;
    public static TextObject supplied;
    public static TextObject ownedAmt;
    public static TextObject soldOut;
    public static TextObject searchPlaceholder;
    public static TextObject costPrefix;
    public static TextObject youHavePrefix;

    public static TextObject furnitureAddress;
    public static TextObject clothingAddress;
    public static TextObject homeAddress;
    public static TextObject ohcMessageAddress;
    public static TextObject oobleLogoString;
    public static TextObject plennysAddress;

    public static TextObject ohcMessage0;
    public static TextObject ohcMessage1;
    public static TextObject ohcMessage2;
    public static TextObject ohcMessage3;
    public static TextObject petitionMessage;

    public static TextObject petitionMessageAddress;
    public static TextObject petitionAddress;
    public static TextObject groceryAddress;
    #endregion

    #region NAMES
    public static TextObject furnitureBtn;
    public static TextObject clothingBtn;
    public static TextObject petitionBtn;
    public static TextObject plennysBtn;
    public static TextObject groceryBtn;
    #endregion

    public void RecordInstance()
    {
        instance = this;
    }
    /// <summary>
    /// Fills every static text object on this class. Some are built with QuickObj in the
    /// "UI_Oobnet" category, and the others are built with Create under "UI_Oobnet/" keys.
    /// </summary>
    public static void LocalizeStrings()
    {
        exclusive = TextObject.QuickObj("An online exclusive!", "UI_Oobnet", 20, "");
        supplied = TextObject.QuickObj("Supplied by {0}!", "UI_Oobnet", 20, "");
        ownedAmt = TextObject.QuickObj("Already Owned: {0}", "UI_Oobnet", 20, "");
        soldOut = TextObject.QuickObj("Sold Out", "UI_Oobnet", 20, "");
        searchPlaceholder = TextObject.QuickObj("Search...", "UI_Oobnet", 20, "");
        costPrefix = TextObject.Create("UI_Oobnet/costPrefix", "Cost: {0}", "");
        youHavePrefix= TextObject.Create("UI_Oobnet/youHavePrefix", "You Have: {0}", "");

        furnitureAddress = TextObject.Create("UI_Oobnet/furnitureAddress", "oobazon.oob/furniture", "");
        clothingAddress = TextObject.Create("UI_Oobnet/clothingAddress", "oobazon.oob/clothing", "");
        groceryAddress = TextObject.Create("UI_Oobnet/groceryAddress", "oobazon.oob/grocery", "");


        homeAddress = TextObject.Create("UI_Oobnet/homeAddress", "ooble.oob", "");
        plennysAddress = TextObject.Create("UI_Oobnet/plennysAddress", "plennys.oob/plennys%20plus", "");

        oobleLogoString = TextObject.Create("UI_Oobnet/oobleLogoString", "Ooble", "");
        ohcMessageAddress = TextObject.Create("UI_Oobnet/ochMessageAddress", "affect.oob/message/0473265", "");
        ohcMessage0 = TextObject.Create("UI_Oobnet/ohcMessage0", "Official message from the OHC", "");
        ohcMessage1 = TextObject.Create("UI_Oobnet/ohcMessage1", "Congratulations on your successful petition!\n\nAs you likely know, per OHC bylaw 27B-6, any Oobnet petition that receives 100 signatures is entitled to an official response from the OHC to address the matter.\n\nThe OHC's response to your petition is as follows:", "");
        ohcMessage2 = TextObject.Create("UI_Oobnet/ohcMessage2", "NO", "");
        ohcMessage3 = TextObject.Create("UI_Oobnet/ohcMessage3", "Best regards,\nThe Ooblet High Council", "");

        petitionMessage = TextObject.Create("UI_Oobnet/petitionMessage", "I work for the \"Ooblet High Council\" and am sick of what they're doing to Oob. They're not what they appear to be.\n\nI will tell you everything but we need to talk in person.\n\nThere's a secret passageway <color=#F62E2E>in the rocks</color> of the Wildlands. Go through it and I'll meet you at the offices beyond the factory.\n\n-Incogbeeto", "");

        petitionMessageAddress = TextObject.Create("UI_Oobnet/petitionMessageAddress", "oobmail.oob/message/19d4a265", "");
        petitionAddress = TextObject.Create("UI_Oobnet/petitionAddress", "affect.oob/campaign/1d8k003", "");

        furnitureBtn = TextObject.Create("UI_Oobnet/furnitureBtn", "Oobazon Furniture", "");
        clothingBtn = TextObject.Create("UI_Oobnet/clothingBtn", "Oobazon Clothing", "");
        groceryBtn = TextObject.Create("UI_Oobnet/groceryBtn", "Oobazon Grocery", "");
        petitionBtn = TextObject.Create("UI_Oobnet/petitionBtn", "Affect Petitions", "");
        plennysBtn = TextObject.Create("UI_Oobnet/plennysBtn", "Plennys +", "");
    }

    public void Init(CollectableItem displayItem, UI_OobnetShop shop, int owned_amount)
    {
        string address;
        // Matches the shop's runtime type name against the three shop classes. Any other shop logs
        // an error and gets an empty address, which leaves just "/" before the item part.
        switch (shop.GetType().ToString())
        {
            case nameof(UI_OobnetClothes):
                address = "" + clothingAddress;
                break;
            case nameof(UI_OobnetFurniture):
                address = "" + furnitureAddress;
                break;
            case nameof(UI_OobnetGroceries):
                address = "" + groceryAddress;
                break;
            default:
                Debug.LogError("what panel is this??");
                address = "";
                break;
        }
        // The item's display name is turned into URL form and added after the shop address.
        UpdateAddressBar(address + "/" + HelperMonkey.URLString(displayItem.DisplayName()));

        shopUI = shop;
        purchaseItem = displayItem;

        canAfford = purchaseItem.OobnetPrice() <= ManagerSingleton<InventoryManager>.I().money;
        // The owned-count row is shown only when at least one is already owned.
        purchasePanel.youOwnAmount.transform.parent.gameObject.SetActive(owned_amount >= 1);
        purchasePanel.youOwnAmount.text = ownedAmt.ToString(owned_amount.ToString());

        // Items with a replacement texture render with that texture and no swatch, and the others
        // render with the larger swatch. Both paths then apply the item's special mesh rendering.
        if(displayItem.useReplacementTexture)
        {
            purchasePanel.icon.Render(displayItem.GetUIMesh(true), null, displayItem.replacementTexture);
            displayItem.SpecialMeshRender(purchasePanel.icon.GetRendereredMesh());
        }
        else
        {
            purchasePanel.icon.Render(displayItem.GetUIMesh(true), GraphicsLibrary.Get().biggerSwatch);
            displayItem.SpecialMeshRender(purchasePanel.icon.GetRendereredMesh());
        }

        
        
        purchasePanel.nameText.text = displayItem.dispName;
        string price = displayItem.OobnetPrice().ToString();
        // An unaffordable price is coloured red in rich text before the cost prefix is added.
        if (!canAfford)
        {
            price = GraphicsLibrary.Get().HighlightRichText(price, "#ff4343");
        }
        purchasePanel.priceText.text = costPrefix.ToString(price);
        purchasePanel.moneyText.text = youHavePrefix.ToString(ManagerSingleton<InventoryManager>.I().money.ToString());

        ShopPack shopPack = shopUI.GetItemSupplier(purchaseItem);
        // With no supplier pack, the item is labelled an online exclusive.
        if (!shopPack)
        {
            purchasePanel.supplierText.text = exclusive.ToString();
        }
        else
        {
            purchasePanel.supplierText.text = supplied.ToString(shopPack.GetDisplayName());
        }
        ManagerSingleton<UIManager>.I().SelectAButton(transform);
    }

    public void Update()
    {
        InputController inputController;
        Rewired.Player playerInput;
        InputController.GetInputObjects(out inputController, out playerInput);

        // Cancel closes the popup only while it is the top modal, so a cancel meant for a dialog
        // above it does not close it too.
        bool iAmOnTop = ManagerSingleton<UIManager>.I().highestModal == this;

        if (inputController.CancelBtn(playerInput) && iAmOnTop)
        {
            ClosePopup();
        }
    }

    /// <summary>
    /// Stops the icon's mesh rendering along with closing the panel.
    /// </summary>
    public void ClosePopup()
    {
        BeginClose();
        purchasePanel.icon.End();
    }
    public void Buy()
    {
        // The stored flag from Init decides this. An unaffordable item shows the error tip and
        // changes nothing.
        if (!canAfford)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(UI_ErrorTip.cantAffordThis.ToString());
            return;
        }


        // The price is rounded down before it is taken: a price of 12.7 takes 12 gummies.
        int price = Mathf.FloorToInt(purchaseItem.OobnetPrice());
        ManagerSingleton<InventoryManager>.I().DepleteMoney(price);

        Vector3 fakeGummyInPocket = new Vector3(0, 0, 0);
        fakeGummyInPocket.x = Screen.width * 0.5f;
        fakeGummyInPocket.y = Screen.height * -0.03f;

        // The item is given after the money is taken, and the shop list is refreshed afterwards so
        // it shows the new state.
        InventoryManager.PlayerInventoryGetItem(purchaseItem, true, 0, 1);
        LogStats(purchaseItem);
        shopUI.list.Refresh();

        ClosePopup();

        WorldEventChain.ItemPurchased(purchaseItem);
        AlertPlayer(purchaseItem);
        
    }

    void AlertPlayer(CollectableItem itm)
    {
        UI_Purchase_New2.AlertPlayer(itm);
    }

    /// <summary>
    /// The Oobnet purchase is always logged. Clothing and furniture are logged on top of it, so one
    /// item can add up to three actions.
    /// </summary>
    private void LogStats(CollectableItem itm)
    {
        ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.buyFromOobnet);

        if (itm as WearableItem)
        {
            ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.buyClothing);
        }
        if (itm.IsTaggedAs(ItemTag.furniture))
        {
            ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.buyFurniture);
        }
    }
}
