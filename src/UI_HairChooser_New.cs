/*
 * Lets the player preview and buy a new hairstyle or facial hair. Init builds the choice list from
 * the current item plus matching hair shop items, remembers the original item and colour, and
 * wires the list's render, select and submit callbacks. Selecting writes the choice straight into
 * InventoryManager, and Update redraws the UI player each frame. Submitting keeps an owned choice
 * or charges its price, asking for confirmation when the price is not zero. Cancel restores the
 * original item and colour. HairLauncher.didChangeHair records whether a change was kept.
 */
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI_HairChooser_New : UI_Panel, IRecordInstance
{
    public static UI_HairChooser_New instance;
    public Sprite notCurrentSprite, currentSprite;
    
    public Transform playerHook;
    public TMP_Text buyMsg;
    public ListBehaviourHandler hairList;
    public Vector2 grpOffset;
    public float space = 150;

    private bool changingFacialHair = false;

    public RenderUIMesh gummiesIcon;
    public TMP_Text playerMoney;

    private HairMeshItem[] hairsToUse;
    private HairMeshItem originalHair;

    public GameObject payGrp;
    public AltButtonJuice2 payBtn;

    public TMP_Text[] header;

    /// <summary>
    /// Set by LocalizeStrings and null until that runs.
    /// </summary>
    public static TextObject takeOffHat;
    
    public static void LocalizeStrings()
    {
        takeOffHat = TextObject.Create("UI_HairChooser/takeOffHat", "I should take off my hat first...");
    }
    
    public void RecordInstance()
    {
        instance = this;
    }

    public void Init(bool facialHair)
    {        
        foreach (TMP_Text h in header)
        {
            h.text = (facialHair ? "Choose some new face fuzz" : "Choose a new hairdoodle:");        
        }
        
        changingFacialHair = facialHair;
        hairsToUse = GetHairs();

        buyMsg.text = "buy new hair for <color=#f26161ff>x</color> jellies?".Replace("x", NumberLibrary.Get().priceOfHairdo.ToString());
        // Captured before any selection so cancel can restore it.
        originalHair = facialHair ? ManagerSingleton<InventoryManager>.I().facialHair : ManagerSingleton<InventoryManager>.I().hair;

        if (originalHair != null)
        {
            ManagerSingleton<Stats.Statistics>.I().LogCollectionOfItem(originalHair);
        }

        originalHairColour = changingFacialHair ? ManagerSingleton<InventoryManager>.I().facialHairColour : ManagerSingleton<InventoryManager>.I().hairColor;
        
        hairList.renderDelegate += RenderHairItem;
        hairList.selectDelegate += SelectHair;
        hairList.submitDelegate += SubmitHair;

        hairList.FillList(hairsToUse.Length);
        
        gummiesIcon.Render(GraphicsLibrary.Get().gummiesMesh, GraphicsLibrary.Get().justForGummies);
        playerMoney.text = "x gummies".Replace("x", ManagerSingleton<InventoryManager>.I().money.ToString());
    }

    public override void OnPanelIsClosing()
    {
        foreach (RenderUIMesh renderer in GetComponentsInChildren<RenderUIMesh>())
        {
            renderer.End(0.05f);
        }
    }
    
    /// <summary>
    /// The current item comes first (facial hair only if the player has some), followed by each
    /// hair shop item of the matching display type, and the list then passes through
    /// HelperMonkey.ClearDuplicates.
    /// </summary>
    HairMeshItem[] GetHairs()
    {
        List<HairMeshItem> list = new List<HairMeshItem>();
        
        if (changingFacialHair)
        {
            if (ManagerSingleton<InventoryManager>.I().facialHair != null)
            {
                list.Add(ManagerSingleton<InventoryManager>.I().facialHair);
            }
        }
        else
        {
            list.Add(ManagerSingleton<InventoryManager>.I().hair);
        }

        
        for (int i = 0; i < ManagerSingleton<ShopManager>.I().hairShop.availableItems.Length; i++)
        {
            if (ManagerSingleton<ShopManager>.I().hairShop.availableItems[i].item.displayType ==
                (changingFacialHair ? PurchaseDisplayType.facialHair : PurchaseDisplayType.hair))
            {
                list.Add(ManagerSingleton<ShopManager>.I().hairShop.availableItems[i].item as HairMeshItem);
            }
        }

        list = HelperMonkey.ClearDuplicates(list);

        return list.ToArray();
    }
    
    /// <summary>
    /// Works on the item SelectHair has already written, not on index. An owned item closes the
    /// panel at once. Otherwise an affordable price is paid, with a confirmation only when the cost
    /// is non-zero, and a short balance shows a message.
    /// </summary>
    void SubmitHair(int index, Transform root)
    {
        HairMeshItem item = changingFacialHair ? ManagerSingleton<InventoryManager>.I().facialHair : ManagerSingleton<InventoryManager>.I().hair;

        if (ManagerSingleton<Stats.Statistics>.I().PlayerHasOwnedThis(item))
        {
            HairLauncher.didChangeHair = true;
            BeginClose();
            return;
        }

        int cost = item.BuyPrice();

        if (ManagerSingleton<InventoryManager>.I().money >= cost)
        {
            if (cost != 0)
            {
                UI_ConfirmationDialog dial = ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>(null, 1);
                // The 300 placeholder in the text is replaced with the real cost.
                dial.Init("Purchase new hair for <color=purple>300 gummies</color>?".Replace("300", cost.ToString()));
                // Payment happens only when the dialog's action runs.
                dial.action += delegate { Pay(cost); };
            }
            else
            {
                Pay(cost);
            }
        }
        else
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText("You need more gummies!");
        }
    }

    /// <summary>
    /// Sets didChangeHair, starts closing, deducts the amount, then logs the item being worn as
    /// collected.
    /// </summary>
    public void Pay(int amount)
    {
        HairLauncher.didChangeHair = true;
        BeginClose();
        ManagerSingleton<InventoryManager>.I().DepleteMoney(amount);
        ManagerSingleton<Stats.Statistics>.I().LogCollectionOfItem(changingFacialHair ? ManagerSingleton<InventoryManager>.I().facialHair : ManagerSingleton<InventoryManager>.I().hair);
    }
    
    /// <summary>
    /// Writes the choice straight into the inventory for a live preview; nothing is charged until
    /// submit.
    /// </summary>
    void SelectHair(int index, Transform root)
    {
        if (changingFacialHair)
        {
            ManagerSingleton<InventoryManager>.I().facialHair = hairsToUse[index];
        }
        else
        {
            ManagerSingleton<InventoryManager>.I().hair = hairsToUse[index];
        }

        UpdateHairs();
    }

    void Update()
    {
        if (closing)
        {
            return;
        }
        UIPlayer.I().BeDrawn(playerHook);

        // Input is ignored while newer modals exist.
        if (ManagerSingleton<UIManager>.I().NewerModalsExist(this))
        {
            return;    
        }
        
        Rewired.Player user;
        InputController inpController;
        InputController.GetInputObjects(out inpController, out user);

        // Restores both the item and the colour captured in Init and clears didChangeHair before
        // closing.
        if (inpController.CancelBtn(user))
        {
            if (changingFacialHair)
            {
                ManagerSingleton<InventoryManager>.I().facialHairColour = originalHairColour;
                ManagerSingleton<InventoryManager>.I().facialHair = originalHair;
            }
            else
            {
                ManagerSingleton<InventoryManager>.I().hairColor = originalHairColour;
                ManagerSingleton<InventoryManager>.I().hair = originalHair;
            }
            HairLauncher.didChangeHair = false;
            UpdateHairs();
            BeginClose();
        }
    }

    /// <summary>
    /// Stays -1 until Init copies the current colour.
    /// </summary>
    public int originalHairColour = -1;

    void UpdateHairs()
    {
        UIPlayer.playerCreator.UpdateHair();
    }
    
    public float unselectedScale = 0.18f;
    public float selectedScale = 0.25f;

    /// <summary>
    /// Builds a spinning spray bottle for colour slot index under btn/bottle on layer 5 (Unity's UI
    /// layer), starting at a random yaw.
    /// </summary>
    public void RenderHairColourItem(int index, Transform root)   
    {
        GameObject bottle = HelperMonkey.MakeMesh_CustomMaterial(GraphicsLibrary.Get().sprayBottleMeshes[index], GraphicsLibrary.Get().hairMaterial);
        bottle.transform.parent = root.Find("btn/bottle");
        bottle.transform.localPosition = Vector3.zero;
        bottle.transform.localScale = Vector3.one;
        bottle.layer = 5;
        bottle.AddComponent<SpinAThing>().speed = 127.27f;
        bottle.transform.localEulerAngles = new Vector3(20, Random.Range(0f, 360f), 0);
    }

    public void RenderHairItem(int index, Transform root)   
    {
        HairMeshItem hairIterator = hairsToUse[index];
        string text = hairIterator.DisplayName(false);
 
        bool isOwned = ManagerSingleton<Stats.Statistics>.I().PlayerHasOwnedThis(hairsToUse[index]);

        // One specific item counts as the no-hair choice: it is always shown as owned and labelled
        // to remove facial hair.
        bool noHairSelect = hairIterator.referenceUUID == "99be83009ea43214186ad8ba999f3fb5";

        if (noHairSelect)
        {
            isOwned = true;
        }
        
        // The item worn when the panel opened shows as current and owned.
        bool isCurrent = hairIterator == originalHair;
        
        if (isCurrent)
        {
            isOwned = true;
        }
        
        root.Find("btn").GetComponent<Image>().sprite = isCurrent ? currentSprite : notCurrentSprite;
        
        root.Find("btn/owned").gameObject.SetActive(isOwned);
        root.Find("btn/price").gameObject.SetActive(!isOwned);
        root.Find("btn/price/priceText").GetComponent<TMP_Text>().text = hairsToUse[index].BuyPrice().ToString();

        // The label is empty for the current item, "wear" when owned and "buy" otherwise.
        string aButton_text = isCurrent ? "" : isOwned ? "wear" : "buy";
        if (noHairSelect)
        {
            aButton_text = "remove facial hair";
        }

        root.Find("btn").GetComponent<ToolTippableUI>().aButton = aButton_text;
        
        root.Find("btn/sprite").GetComponent<Image>().sprite = hairsToUse[index].Sprite;
    }
}
