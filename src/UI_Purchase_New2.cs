/*
 * Runs the purchase dialog for a single shop entry. Init(PurchaseableItem) or
 * Init(ShopInventory.ShopItem) stores the entry and sets the quantity to 1. The private Init()
 * then draws the player's balance in the entry's currency, along with the item icon and
 * description, and Refresh updates the buy label and the quantity buttons. Currency() comes from
 * the purchaser's hook and falls back to gummies when there is no purchaser, and every cost goes
 * through TotalCost. Buy runs its checks in a fixed order, then charges the cost, adds the items,
 * depletes shop stock, rebuilds the world purchasable and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Stats;
using TMPro;
using Laundromat_Classes.Save;

public class UI_Purchase_New2 : UI_Panel, IRecordInstance
{
	//MEMBERS
	public static UI_Purchase_New2 instance;

	/// <summary>
	/// Set only by Init(PurchaseableItem); while it is null, Currency() returns gummies and Buy
	/// skips the goods exchange and the purchaser rebuild.
	/// </summary>
	PurchaseableItem purchaser;

	bool didBuy;

	ShopInventory.ShopItem sellItem;

	/// <summary>
	/// Starts at 1 in Init and changes only through IncreaseQuantity and DecreaseQuantity, whose
	/// guards depend on the button states that Refresh sets.
	/// </summary>
	int quantity;

	/// <summary>
	/// Copied from ShopItem.multiBuy; when false, the quantity controls are hidden and Refresh
	/// stops after the buy label.
	/// </summary>
	bool isMultiPurchaseItem;

	//REFS
	public ContainedText singlePrice;
	public AltButtonJuice2 buyBtn;
	public GameObject multiPurchaseGrp, shopItemGrp;
	public UI_SimpleItemDescriber describer;
	public TMP_Text quantitytxt;
	public AltButtonJuice2 lessBtn, moreBtn;
    public RenderUIMesh gummiesIcon;
	public TMP_Text playerMoney;
	public RenderUIMesh icon;
	public GameObject furnitureWarning;

	public MyContentSizeFitter fitter;

	/// <summary>
	/// In Init(ShopItem), every image in this array gets the same currency sprite.
	/// </summary>
	public Image[] currencySprites;
	public Sprite gummySprite;

	public GameObject onSale;

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// The purchaser must be stored before Init(p.sellItem), because that call reads Currency(),
	/// which depends on purchaser.hook.
	/// </summary>
	public void Init(PurchaseableItem p)
	{
		if(p.hook.isDecorationItem && !SystemToggle.CanDecorate())
		{
			furnitureWarning.SetActive(true);
		}
		purchaser = p;
		Init(p.sellItem);
	}

	/// <summary>
	/// Bound as the more button's repeat action; when the button is disabled, it calls
	/// CanIncreaseQuantity with displayError so the player sees why, instead of changing the
	/// quantity.
	/// </summary>
	public void IncreaseQuantity()
	{
		if(moreBtn.IsDisabled())
		{
			CanIncreaseQuantity(quantity + 1, true);
			return;
		}

		quantity++;
		Refresh();
	}

	/// <summary>
	/// Calls End(0.05f) on every RenderUIMesh under the panel, including the currency icon and the
	/// item icon.
	/// </summary>
	public override void OnPanelIsClosing()
	{
		RenderUIMesh[] icons = GetComponentsInChildren<RenderUIMesh>();
		foreach(RenderUIMesh renda in icons)
		{
			renda.End(0.05f);
		}
	}

	/// <summary>
	/// Refresh disables lessBtn at quantity 1, so this guard keeps the quantity from dropping below
	/// 1.
	/// </summary>
	public void DecreaseQuantity()
	{
		if(lessBtn.IsDisabled())
		{
			return;
		}

		quantity--;
		Refresh();
	}

	PurchaseHook.Currency Currency()
	{
		if(purchaser == null || purchaser.hook == null)
		{
			return PurchaseHook.Currency.gummies;
		}
		return purchaser.hook.currency;
	}

	/// <summary>
	/// Compares the full cost with the balance; for example, a unit cost of 12 at quantity 3 needs
	/// a balance of at least 36.
	/// </summary>
	bool CanAfford()
	{
		return TotalCost(quantity) <= AmountOfCurrency();
	}

	/// <summary>
	/// Creates the clubhouse token inventory if it is missing, so the token cases never count into
	/// a null container. Gummies read the money field; clubhouse tokens are counted in that
	/// container; gember, candies and arcade tickets are counted in the player inventory; any other
	/// currency yields 0.
	/// </summary>
	int AmountOfCurrency()
	{
		if(ManagerSingleton<InventoryManager>.I().clubhouseTokenInventory == null)
		{
			ManagerSingleton<InventoryManager>.I().clubhouseTokenInventory = new InventoryContainer();
		}

		switch(Currency())
		{
			case PurchaseHook.Currency.gummies:
				return ManagerSingleton<InventoryManager>.I().money;
			case PurchaseHook.Currency.frunbunsToken:
				return ManagerSingleton<InventoryManager>.I().clubhouseTokenInventory.NumberOfThisItem(ItemLibrary.Get().frunbunsToken);
			case PurchaseHook.Currency.mimpinsToken:
				return ManagerSingleton<InventoryManager>.I().clubhouseTokenInventory.NumberOfThisItem(ItemLibrary.Get().mimpinsToken);
			case PurchaseHook.Currency.peaksnubsToken:
				return ManagerSingleton<InventoryManager>.I().clubhouseTokenInventory.NumberOfThisItem(ItemLibrary.Get().peaksnubsToken);
			case PurchaseHook.Currency.mossproutsToken:
				return ManagerSingleton<InventoryManager>.I().clubhouseTokenInventory.NumberOfThisItem(ItemLibrary.Get().mossproutsToken);
			case PurchaseHook.Currency.gember:
			case PurchaseHook.Currency.candies:
			case PurchaseHook.Currency.arcadeTickets:
				return InventoryManager.PlayerInv().NumberOfThisItem(ItemLibrary.Get().CurrencyToToken(Currency()));
			default:
				return 0;
		}
	}

	/// <summary>
	/// These are null until LocalizeStrings runs.
	/// </summary>
	static TextObject alreadyUpgraded;
	static TextObject size2First;
	static TextObject repairFirst;
	static TextObject alreadyOwn;
	static TextObject cantAfford;
	static TextObject backpackUpgradeMessage;
	static TextObject buyButton;
	static TextObject tooManyOtugs;
	static TextObject cantAffordIncrease;
	public static TextObject deliverMessage;
	public static TextObject wardrobeMessage;
	public static TextObject onlyXAvailable;
	public static TextObject outOfStock;

	public static void LocalizeStrings()
	{
		alreadyUpgraded = TextObject.Create("UI_Misc/purchase_alreadyUpgraded", "You've already upgraded your house to this size!");
		size2First = TextObject.Create("UI_Misc/purchase_size2First", "You need to upgrade your house to size 2 first!");
		repairFirst = TextObject.Create("UI_Misc/purchase_repairFirst", "You need to repair your shack first!");
		alreadyOwn = TextObject.Create("UI_Misc/purchase_alreadyOwn", "You already own this!");
		cantAfford = TextObject.Create("UI_Misc/purchase_cantAfford", "You can't afford this!");
		tooManyOtugs = TextObject.Create("UI_Misc/purchase_tooManyOtugs", "You can't have more than {0} one-times at a time.");
		cantAffordIncrease = TextObject.Create("UI_Misc/purchase_cantAffordIncrease", "Can't afford");
		onlyXAvailable = TextObject.Create("UI_Misc/purchase_onlyXAvailable", "Only {0} available!");

		backpackUpgradeMessage = TextObject.Create("UI_Misc/purchase_backpackUpgrade", "Your {0} has gained {1} more inventory slots!");
		deliverMessage = TextObject.Create("UI_Misc/purchase_deliverMessage", "{0} will be added to your furniture library!");
		wardrobeMessage = TextObject.Create("UI_Misc/purchase_wardrobeMessage", "{0} has been added to your wardrobe!");

		buyButton = TextObject.Create("UI_Misc/purchase_buyButton", "buy: <color=#571593>{0}</color>");
		outOfStock = TextObject.Create("UI_Misc/purchase_outOfStock", "Out of stock!");
	}

	/// <summary>
	/// Written by CustomCanBuy only when it returns false; Buy reads it right after.
	/// </summary>
	string cantBuyReason;
	/// <summary>
	/// House upgrades map the result of CanBuyThisUpgrade: 0 allows the buy, and -1, -2 and -3 pick
	/// a message. For otug items, the buy is refused once the otugs already held reach maxOtugs.
	/// The quantity being bought is limited separately in CanIncreaseQuantity.
	/// </summary>
	bool CustomCanBuy()
	{
		if(ItemForSale().IsTaggedAs(ItemTag.houseUpgrade))
		{
			int result = WorldItemManager.PlayerBuildingTemplate.CanBuyThisUpgrade(ItemForSale());
			if(result == 0)
			{
				return true;
			}
			else
			{
				switch(result)
				{
					case -1:
						cantBuyReason = alreadyUpgraded.ToString();
						break;
					case -2:
						cantBuyReason = size2First.ToString();
						break;
					case -3:
						cantBuyReason = repairFirst.ToString();
						break;
					default:
						cantBuyReason = "unknown";
						break;
				}
				return false;
			}
		}

		// This is an exact type match, so subclasses of OtugItem skip the cap.
		if(ItemForSale().GetType() == typeof(OtugItem))
		{
			if(CurrentOtugQuantity() >= maxOtugs)
			{
				cantBuyReason = tooManyOtugs.ToString(maxOtugs.ToString());
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Shows the error tip itself when it returns true. Wearables are checked against both the
	/// clothing inventory and the worn items, and decor counts as owned from one copy up.
	/// </summary>
	public bool ClothingOrDecorAlreadyOwn()
	{
		WearableItem wear = ItemForSale() as WearableItem;
		if(wear != null)
		{
			if(ManagerSingleton<InventoryManager>.I().clothingInventory != null && ManagerSingleton<InventoryManager>.I().clothingInventory.Contains(wear))
			{
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(alreadyOwn.ToString());
				return true;
			}
			if(ManagerSingleton<InventoryManager>.I().wornItems != null && ManagerSingleton<InventoryManager>.I().wornItems.Contains(wear))
			{
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(alreadyOwn.ToString());
				return true;
			}
		}

		DecorativeItem deco = ItemForSale() as DecorativeItem;
		if(deco != null && ManagerSingleton<InventoryManager>.I().decorInventory != null && ManagerSingleton<InventoryManager>.I().decorInventory.HasItem(deco, 1))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(alreadyOwn.ToString());
			return true;
		}


		return false;
	}

	/// <summary>
	/// Each failing check shows a tip and returns before any currency is taken, so the order
	/// matters: ownership, then affordability, then the custom rules, then pocket space.
	/// </summary>
	public void Buy()
	{
        if(ClothingOrDecorAlreadyOwn())
        {
            return;
        }
        

		if(!CanAfford())
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(cantAfford.ToString());
            return;
        }

		if(!CustomCanBuy())
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(cantBuyReason);
			return;
		}

		// Full pockets block only items that go to the normal inventory; excluded items go through
		// even when CanAcceptItem fails.
		bool goesInInventory = (!InventoryContainer.DoesntGoToNormalInventory(ItemForSale()) && !ItemForSale().doesntGoInInventory);
        if(!InventoryManager.PlayerInv().CanAcceptItem(ItemForSale()))
		{
		    if(goesInInventory)
			{	
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(UI_Processor.fullPockets.ToString());
				return;
			}
        }

        int price = TotalCost(quantity);
        ManagerSingleton<InventoryManager>.I().DepleteMoney(price, Currency());

        // Disabled after payment, while the panel is closing.
        buyBtn.Disable();
        if(isMultiPurchaseItem)
        {
            lessBtn.Disable();
            moreBtn.Disable();
        }
        
		Vector3 buyMoneyPosition = new Vector3(0, 0, 0);    
		buyMoneyPosition.x = Screen.width * 0.5f;
		buyMoneyPosition.y = -Screen.height * 0.03f;

		AlertPlayer(ItemForSale());

		CollectableItem itm = ItemForSale();
		WearableItem usingWearable = itm as WearableItem;
		// The backpack gain is measured before Add runs, against the largest backpack size at that
		// point. For example, a new size of 20 against a largest of 12 reports 8 extra slots; a
		// gain of 0 or less shows no message, and nothing is shown when no backpack is worn.
		if(usingWearable && usingWearable.IsBackpack())
		{
			WearableItem oldBackpack = ManagerSingleton<InventoryManager>.I().WornBackpack();
			if(oldBackpack != null)
			{
				int upgradedBy = usingWearable.wearableProperties.increasesInventorySize - InventoryManager.GetLargestBackpackSize();
				if(upgradedBy > 0)
				{
					string name = GraphicsLibrary.Get().HighlightRichText_Yellow(ManagerSingleton<InventoryManager>.I().WornBackpack().DisplayName(false));
					string amount = upgradedBy.ToString();
					UI_QueuedAlert.NewAlert_B(backpackUpgradeMessage.ToString(name, amount), 0.1f, true);
				}
			}
		}
		
		// The chosen quantity is added first, then OnBuy runs once, whatever the quantity.
		InventoryManager.PlayerInv().Add(itm, quantity);
		itm.OnBuy();

        if(purchaser != null)
		{
			HelperMonkey.GoodsExchange(ItemForSale(), Currency(), purchaser.transform.position, false);
		}
		

		// Shop stock drops by the bought quantity before the purchaser is rebuilt from the same
		// ShopItem.
		SellItem().DepleteBy(quantity);

		if(purchaser != null)
		{
			ReloadPurchaser(purchaser);
		}

		didBuy = true;
		LogStats(itm, quantity);
        BeginClose();

		WorldEventChain.ItemPurchased(itm);
	}

	/// <summary>
	/// Logs at most one scene counter, chosen by the current scene; the clothing and furniture
	/// counters are added on top. Other scenes log only the type-based counters.
	/// </summary>
	void LogStats(CollectableItem itm, int quanity)
	{
		switch(ServiceSingleton<GameManager>.I().WhatSceneAreWeIn())
		{
			case SceneTag.cafe:
				ManagerSingleton<Statistics>.I().LogAction(ActionType.buyFromDubble, quanity);
				break;
			case SceneTag.seedShop:
				ManagerSingleton<Statistics>.I().LogAction(ActionType.buyFromMeed, quanity);
				break;
			case SceneTag.frunbunsClubhouse:
			case SceneTag.peaksnubs:
			case SceneTag.mossprouts:
			case SceneTag.mimpins:
				ManagerSingleton<Statistics>.I().LogAction(ActionType.buyFromClubhouse, quanity);
				break;
		}

		if(itm as WearableItem != null)
		{
            ManagerSingleton<Statistics>.I().LogAction(ActionType.buyClothing, quanity);
		}

		if(itm.IsTaggedAs(ItemTag.furniture))
		{
			ManagerSingleton<Statistics>.I().LogAction(ActionType.buyFurniture, quanity);
		}

	}

	/// <summary>
	/// Furniture is checked first, so a furniture-tagged wearable gets only the furniture alert.
	/// The wardrobe case matches the exact types WearableItem or HairMeshItem; any other item
	/// raises no alert.
	/// </summary>
	public static void AlertPlayer(CollectableItem itm)
	{
		string itemName = GraphicsLibrary.Get().HighlightRichText_Yellow(itm.DisplayName(false));
		if(itm.IsTaggedAs(ItemTag.furniture))
		{
			string mssg = deliverMessage.ToString(itemName);
			ManagerSingleton<InventoryManager>.I().newFurnitureAlert = true;
			UI_QueuedAlert.NewAlert_B(mssg, 0.1f, true);
		}
		else if(itm.GetType() == typeof(WearableItem) || itm.GetType() == typeof(HairMeshItem))
		{
			string mssg = wardrobeMessage.ToString(itemName);
			ManagerSingleton<InventoryManager>.I().newClothingAlert = true;
			UI_QueuedAlert.NewAlert_B(mssg, 0.1f, true);
		}
	}

	/// <summary>
	/// The hook is cached before the game object is destroyed, because CreateSellable needs it to
	/// spawn the replacement.
	/// </summary>
	void ReloadPurchaser(PurchaseableItem itm)
	{
		PurchaseHook cache = purchaser.hook;
		Destroy(purchaser.gameObject);

		ManagerSingleton<ShopManager>.I().CreateSellable(SellItem(), cache);
	}

	/// <summary>
	/// The repeat actions are re-bound on every open. The private Init() and Refresh both run
	/// before the fitter resizes, and the fitter's bottom padding is 0 for multi-buy and 100
	/// otherwise.
	/// </summary>
	public void Init(ShopInventory.ShopItem itm)
	{
		moreBtn.SetRepeatAction(IncreaseQuantity);
		lessBtn.SetRepeatAction(DecreaseQuantity);

		didBuy = false;

		onSale.SetActive(itm.onSale);

		sellItem = itm;
		quantity = 1;

		isMultiPurchaseItem = sellItem.multiBuy;

		Init();
		Refresh();

		fitter.lowerPadding = isMultiPurchaseItem ? 0 : 100;
		fitter.Resize(true);

		// Gummies use gummySprite; the token branch and the default branch both take the Sprite of
		// CurrencyToToken.
		for(int i = 0; i < currencySprites.Length; i++)
		{
			switch(Currency())
			{
				case PurchaseHook.Currency.gummies:
					currencySprites[i].sprite = gummySprite;
				break;
				case PurchaseHook.Currency.mimpinsToken:
				case PurchaseHook.Currency.frunbunsToken:
				case PurchaseHook.Currency.peaksnubsToken:
				case PurchaseHook.Currency.mossproutsToken:
					currencySprites[i].sprite = ItemLibrary.Get().CurrencyToToken(Currency()).Sprite;
					break;
				default:
					currencySprites[i].sprite = ItemLibrary.Get().CurrencyToToken(Currency()).Sprite;
				break;
			}
		}
	}

	/// <summary>
	/// Takes one of three render paths. Gummies use the dedicated mesh and material. Gember and
	/// candies use their item mesh with biggerSwatch. Every other currency uses its token mesh with
	/// the token's replacement texture.
	/// </summary>
	void Init()
	{
        // --------- CURRENCY BLOCK --------- 
        CollectableItem token = null;
		int amount = 0;

        if(Currency() == PurchaseHook.Currency.gummies)
        {
            gummiesIcon.Render(GraphicsLibrary.Get().gummiesMesh, GraphicsLibrary.Get().justForGummies, null);

            amount = AmountOfCurrency();
            playerMoney.text = $"{amount} {ItemLibrary.Get().gummy.QuantifiedName(amount)}";
        }
		else if(Currency() == PurchaseHook.Currency.gember || Currency() == PurchaseHook.Currency.candies)
        {
			token = Currency() == PurchaseHook.Currency.candies ? ItemLibrary.Get().halloweenCandy : ItemLibrary.Get().gember;

            amount = AmountOfCurrency();

            gummiesIcon.Render(token.mesh, GraphicsLibrary.Get().biggerSwatch, null);

            playerMoney.text = $"{amount} {token.QuantifiedName(amount)}"; 
        }
        else
        {
			token = ItemLibrary.Get().CurrencyToToken(Currency());

            amount = AmountOfCurrency();

            gummiesIcon.Render(token.mesh, null, token.replacementTexture);

            playerMoney.text = $"{amount} {token.QuantifiedName(amount)}";
        }
		//do the PriceTags.
		
		singlePrice.SetText(TotalCost(1).ToString());

		if(ItemForSale().useReplacementTexture)
		{
			icon.Render(ItemForSale().GetUIMesh(), null, ItemForSale().replacementTexture);
			ItemForSale().SpecialMeshRender(icon.GetRendereredMesh());
		}
		else
		{
			icon.Render(ItemForSale().GetUIMesh(), GraphicsLibrary.Get().biggerSwatch);
			ItemForSale().SpecialMeshRender(icon.GetRendereredMesh());
		}
		
		describer.RenderDescription_Generic(ItemForSale());
		// The shop-display group is visible only for items tagged playerShopDisplay.
		if(ItemForSale().IsTaggedAs(ItemTag.playerShopDisplay))
		{
			shopItemGrp.SetActive(true);
		}
		else
		{
			shopItemGrp.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the buy label from the total cost and sets the multi-buy group and its 130 padding.
	/// For multi-buy items, lessBtn is off at quantity 1, and moreBtn is off when quantity + 1
	/// fails CanIncreaseQuantity, which shows no errors here.
	/// </summary>
	public void Refresh()
	{
		string amt = TotalCost(quantity).ToString();
		amt = buyButton.ToString(amt);
		
		buyBtn.GetComponentInChildren<ContainedText>().SetText(amt);
		buyBtn.ResizeBacking();

		multiPurchaseGrp.SetActive(isMultiPurchaseItem);
		multiPurchaseGrp.transform.parent.GetComponent<MyContentSizeFitter>().matchThis_padding = isMultiPurchaseItem ? new Vector2(0, 130f) : new Vector2(0f, 0f);

		if(!isMultiPurchaseItem)return;

		quantitytxt.text = quantity.ToString();
		if(quantity == 1)
		{
			lessBtn.Disable();
		}
		else
		{
			lessBtn.UnDisable();
		}

		if(!CanIncreaseQuantity(quantity + 1))
		{
			moreBtn.Disable();
		}
		else
		{
			moreBtn.UnDisable();
		}
	}

	/// <summary>
	/// A null otug list counts as 0.
	/// </summary>
	int CurrentOtugQuantity()
	{
		if(ManagerSingleton<InventoryManager>.I().otugs == null)
		{
			return 0;
		}
		return ManagerSingleton<InventoryManager>.I().otugs.Count;
	}

	public const int maxOtugs = 3;

	/// <summary>
	/// The checks run in order and the first one that fails decides the message: empty stock, cost
	/// of one more unit, stock limit, then the otug cap. For example, with 5 in stock and quantity
	/// 5, a desired quantity of 6 fails with "Only 5 available!". CantAffordMore uses quantity + 1,
	/// which matches desiredQuantity in both callers.
	/// </summary>
	bool CanIncreaseQuantity(int desiredQuantity, bool displayError = false)
	{
		if(SellItem().quantity == 0)
		{
			if(displayError)
			{
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(outOfStock.ToString());
			}
			return false;
		}

		if(CantAffordMore())
		{
			if(displayError)
			{
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(cantAffordIncrease.ToString());
			}
			return false;
		}

		if(desiredQuantity > SellItem().quantity)
		{
			if(displayError)
			{
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(onlyXAvailable.ToString(SellItem().quantity.ToString()));
			}
			return false;
		}

		if(ItemForSale().GetType() == typeof(OtugItem))
		{
			if(CurrentOtugQuantity() + desiredQuantity > maxOtugs)
			{
				if(displayError)
				{
					ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(tooManyOtugs.ToString(maxOtugs.ToString()));
				}
				return false;
			}
		}

		return true;
	}

	bool CantAffordMore()
	{
		return TotalCost(quantity + 1) > AmountOfCurrency();
	}

	CollectableItem ItemForSale()
	{
		return SellItem().item;
	}

	ShopInventory.ShopItem SellItem()
	{
		return sellItem;
	}

	/// <summary>
	/// Cancel closes the panel only while it is the topmost modal.
	/// </summary>
	void Update()
	{
        if(ManagerSingleton<UIManager>.I().highestModal != this)
        {
            return;
        }

		InputController.GetInputObjects(out var ctrllr, out var plr);
		if(ctrllr.CancelBtn(plr))
		{
			BeginClose();
		}
	}

	/// <summary>
	/// Multiplies the unit price, which depends on sale state and currency, by the quantity and
	/// floors the result; a fractional unit price of 7.5 for 3 units gives 22.
	/// </summary>
	int TotalCost(int quant)
	{
		return Mathf.FloorToInt(ItemForSale().BuyPrice(SellItem().onSale, Currency()) * quant);
	}
}
