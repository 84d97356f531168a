/*
 * Draws the interaction prompts that float over whatever the player is looking at, plus
 * scene-dependent hints for decor and farming mode. Each Update, DeterminePlayerInteractions
 * rebuilds the three PlayerInteraction objects and their tooltips only when the target, the hotbar
 * template or the static interactableChangedRecently flag changes. It also refetches the header
 * strings and raises headersUpdated. Update then moves the cursor anchor over the target, feeds
 * the hold meters and applies the header once per refetch. The headers array holds a mode in slot
 * 0, the header text in slot 1 and mode-specific detail in slot 2.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using PlayerToggle = DeveloperSettings.PlayerToggle;

public class UI_TooltipHUD : UI_Panel, IRecordInstance
{
	public static UI_TooltipHUD instance;
	/// <summary>
	/// Seconds a tooltip is kept visible after its action vanishes for the same target; see
	/// CanClear.
	/// </summary>
	private const float WAIT_TO_REMOVE_OLD_TOOLTIP = 0.5f;
    public GameObject newFurnitureNotifcation;
	public Interactable lastLookedAtInteractable;
	public CollectableItem lastSelectedHotbarItem;
	/// <summary>
	/// Forces DeterminePlayerInteractions to recompute on its next run; it is cleared there.
	/// </summary>
	public static bool interactableChangedRecently = false;
	public RectTransform cursorThang;

	public GameObject decorTooltip;
    public GameObject farmingModeTooltip;
    public GameObject editDecorTooltip;
	public string[] headers;
	public GameObject header;
	public GameObject header_detailsGeneric;
	public GameObject header_detailsGummies;
    public GameObject header_detailProgressMeter;
	public ToolTip[] tooltips;
	public Sprite gummySprite;
	public Sprite[] emojis;
	public float textWidthMultplier;
    public float textPadding;
    public float paddingThing = 30;

	[System.Serializable]
	public class ToolTip
	{
		public TMP_Text text;
		public GameObject grp;
		public GameObject root;
		public Image btnSprite;
		public GameObject energyCircle;
		public bool energy;
		public TMP_Text energyCost;
		public UI_LinearMeter holdMeter;
		public GameObject holdIcon;
		/// <summary>
		/// True when the slot has nothing to show and its target is unchanged;
		/// UpdateMeterIfApplicable then fills slot 0's meter.
		/// </summary>
		public bool isInteractComplete;
		public float lastActiveTime;
		public int lastTarget;

		public bool CanClear()
		{
			return Time.time - lastActiveTime > WAIT_TO_REMOVE_OLD_TOOLTIP;
		}

		/// <summary>
		/// The literal string "null" means the slot has no action, and it is compared by value
		/// throughout.
		/// </summary>
		public string actionString = "null";
	}

	public void RecordInstance()
	{
		instance = this;
	}

	public override float fontSizeScale 
	{ 
		get
		{
			return 1.15f;
		}
	}

	public override int panelSizeScale 
	{ 
		get
		{
			return 125;
		}
	}

	private void Awake()
	{
		newFurnitureNotifcation.SetActive( InventoryManager.I().newFurnitureAlert );
	}

    void Start()
    {
        FarmingModeText();
    }

	bool FarmingMode()
	{
		return SceneDataLibrary.Get().PrecisionNow();
	}

	public TMP_Text headerText;
	private bool headersUpdated = false;
	/// <summary>
	/// Interactions for the Context1, Context2 and Context3 slots, all rebuilt together in
	/// DeterminePlayerInteractions.
	/// </summary>
	public static PlayerInteraction interact0;
	public static PlayerInteraction interact1;
	public static PlayerInteraction interact2;

	/// <summary>
	/// Repeat actions drive the meter through the interaction itself. Otherwise slot 0 shows full
	/// only when complete, and slot 1 stays empty. Slot 2's meter is not touched here.
	/// </summary>
	void UpdateMeterIfApplicable()
	{
		if (interact0 != null && interact0.repeatAction)
		{
			interact0.SetMeterValues(tooltips[0].holdMeter);
		}
		else
		{
			tooltips[0].holdMeter.SetValues(tooltips[0].isInteractComplete ? 1 : 0, 1);
		}

		if (interact1 != null && interact1.repeatAction)
		{
			interact1.SetMeterValues(tooltips[1].holdMeter);
		}
		else
		{
			tooltips[1].holdMeter.SetValues(0, 1);
		}
	}

    public static void FarmingModeText() 
	{ 
		if (!instance) return; 

        instance.farmingModeTooltip.GetComponentInChildren<ContainedText>().SetText( 
            InputController.I().inPrecisionMode ? 
            TextObject.Create("UI_Tooltips/exitFarmingMode", "exit farming mode", "").ToString() : 
            TextObject.Create("UI_Tooltips/enterFarmingMode", "enter farming mode", "").ToString()); 
    }

	void Update()
	{
		var inPlayerHouse = ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.playerHouse;
		var inPlayerShop = ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.playerShop;

		var inPlayerScenes = ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.playerFarm ||
		ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.playerHouse || 
		ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.playerShop;

		newFurnitureNotifcation.SetActive( InventoryManager.I().newFurnitureAlert );
		// The decor hint shows in the farm, house or shop, but only while the shop is closed.
		decorTooltip.SetActive( inPlayerScenes && PlayerShopManager.I().shopActuallyClosed);

        farmingModeTooltip.SetActive( !inPlayerHouse && FarmingMode()); 
        // && binds tighter than ||, so the house alone enables this, while the shop also needs
        // shopActuallyClosed.
        editDecorTooltip.SetActive( (inPlayerHouse || inPlayerShop && PlayerShopManager.I().shopActuallyClosed));

		DeterminePlayerInteractions();
		Pos();

		// Without a target the slot strings are reset, so the hide test below sees no actions.
		if (lastLookedAtInteractable == null)
		{
			tooltips[0].actionString = "null";
			tooltips[1].actionString = "null";
		}

		bool hideDisplay = lastLookedAtInteractable == null || !lastLookedAtInteractable.CanBeInteractedWith() || (tooltips[0].actionString == "null" && tooltips[1].actionString == "null");

		// Any fetched headers keep the header from being hidden here. When hiding does happen, it
		// runs only on the change from active, and the grid is rebuilt so the tooltips reflow.
		if(headers.Length != 0)
		{
			hideDisplay = false;
		}

		if (hideDisplay && header.activeSelf == true)
		{
			header.SetActive(false);
			GetComponentInChildren<CustomGridLayoutGroup>().UpdateGrid();
		}

		UpdateMeterIfApplicable();

		// The header is rebuilt only in an Update where DeterminePlayerInteractions refetched the
		// headers.
		if(!headersUpdated)
		{
			return;
		}

		headersUpdated = false;
			
		header.SetActive(headers.Length != 0);

		if (!header.activeSelf)
		{
			GetComponentInChildren<CustomGridLayoutGroup>().UpdateGrid();
			return;
		}

        string mode = headers[0];
    
        // headers[0] selects which detail group shows, and headers[2] fills it.
        ToggleHeaderDetails(mode, lastLookedAtInteractable.interactor as IInteractable);

        // headers[1] is the header text, and SetHeaderText fits the box width to it.
        SetHeaderText(headers[1], headerText, header.transform.Find("0_grp/GameObject") as RectTransform);
        GetComponentInChildren<CustomGridLayoutGroup>().UpdateGrid();
    }

    /// <summary>
    /// Maps currency modes to an icon. Gummies uses the inspector sprite; the other modes ask
    /// ItemLibrary for the currency's token sprite. Any other mode gives null.
    /// </summary>
    Sprite GetCurrencySprite(string mode)
    {
        return mode switch
        {
            "gummies" => gummySprite,
            "frunbunsToken" => ItemLibrary.Get().CurrencyToToken(PurchaseHook.Currency.frunbunsToken).Sprite,
            "peaksnubsToken" => ItemLibrary.Get().CurrencyToToken(PurchaseHook.Currency.peaksnubsToken).Sprite,
            "mimpinsToken" => ItemLibrary.Get().CurrencyToToken(PurchaseHook.Currency.mimpinsToken).Sprite,
            "mossproutsToken" => ItemLibrary.Get().CurrencyToToken(PurchaseHook.Currency.mossproutsToken).Sprite,
            "arcadeTickets" => ItemLibrary.Get().CurrencyToToken(PurchaseHook.Currency.arcadeTickets).Sprite,    
            "candies" => ItemLibrary.Get().CurrencyToToken(PurchaseHook.Currency.candies).Sprite,    
            _ => null,
        };
    }

    private void ToggleHeaderDetails(string mode, IInteractable interactor)
    {
        IProgressShow progressShow = interactor as IProgressShow;

        bool showDetailsGeneric = false;
        bool showDetailsGummies = false;
        bool showDetailsProgressMeter = false;

        Sprite currencySprite = GetCurrencySprite(mode);
        
        switch(mode)
        {
            case "simple":
                break;

            // The emoji is looked up by sprite name from headers[2]; an unknown name leaves a null
            // sprite.
            case "details":
                showDetailsGeneric = true;
                header_detailsGeneric.transform.Find("emoji").GetComponent<Image>().sprite = GetEmoji(headers[2]); 
                break;

            case "gummies":
            case "frunbunsToken":
            case "peaksnubsToken":
            case "mimpinsToken":
            case "mossproutsToken":
            case "arcadeTickets":
            case "candies":
                showDetailsGummies = true;
                // All currency modes share the gummies group, with headers[2] as its text.
                header_detailsGummies.GetComponent<ContainedText>().text = headers[2];
                break;

            // The wet and dry cases differ only in the template string. "[d]" in it is replaced
            // with headers[2], and the meter is hard-set to the target's progress. If the
            // interactor is not an IProgressShow, the group is shown but keeps its previous text
            // and meter.
            case "progressMeter_wet":
                showDetailsProgressMeter = true;
                if (progressShow != null)
                {
                    header_detailProgressMeter.transform.Find("txt").GetComponent<TMP_Text>().text = TextLibrary.Get().progressDayHelper.ToString().Replace("[d]", headers[2].ToString());
                    header_detailProgressMeter.transform.Find("meterbg/meter").GetComponent<UI_LinearMeter>().HardSet(progressShow.GetProgress());
                }
                break;

            case "progressMeter_dry":
                showDetailsProgressMeter = true;
                if (progressShow != null)
                {
                    header_detailProgressMeter.transform.Find("txt").GetComponent<TMP_Text>().text = TextLibrary.Get().progressDayHelper2.ToString().Replace("[d]", headers[2].ToString());
                    header_detailProgressMeter.transform.Find("meterbg/meter").GetComponent<UI_LinearMeter>().HardSet(progressShow.GetProgress());
                }
                break;

            // An unknown mode is logged as an error, and all three detail groups end up hidden.
            default:
                Debug.LogError(mode);
                break;
        }

        header_detailsGeneric.SetActive(showDetailsGeneric);

        header_detailProgressMeter.SetActive(showDetailsProgressMeter);
        header_detailsGummies.SetActive(showDetailsGummies);
        header_detailsGummies.transform.Find("gummiesSprite").GetComponent<Image>().sprite = currencySprite;
    }

	Sprite GetEmoji(string emojiName)
	{
		for (int i = 0; i < emojis.Length; i ++)
		{
			if (emojis[i].name == emojiName)
			{
				return emojis[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Width is the preferred text width × textWidthMultplier + textPadding + additionalPadding,
	/// and height is unchanged. For example, 100 × 1.2 + 10 + 30 = 160.
	/// </summary>
	void SetHeaderText(string message, TMP_Text text, RectTransform box, float additionalPadding = 0)
	{
		text.text = message;
		text.ForceMeshUpdate();
		
		Vector2 textSize = text.GetPreferredValues();
		box.sizeDelta = new Vector2(textSize.x * textWidthMultplier + textPadding + additionalPadding, box.sizeDelta.y);
	}

	void Pos()
	{
		if (lastLookedAtInteractable == null)
			return;

		var wp = lastLookedAtInteractable.GetPositionForTooltip();
		// WorldToScreenPoint gives pixels, and dividing by the canvas scaleFactor converts them to
		// canvas units. For example, (800, 400) at scale 2 becomes (400, 200).
		cursorThang.anchoredPosition = ScreenPosition(wp) / GetComponent<Canvas>().scaleFactor;
	}

	Vector3 ScreenPosition(Vector3 worldPosition)
	{
		return Camera.main.WorldToScreenPoint(worldPosition);
	}

	public void DeterminePlayerInteractions()
	{
		var forceNewCalc = false;

		// Recomputes only when forced, when the looked-at object changed, or when the selected
		// hotbar item's template changed.
		if (interactableChangedRecently || lastLookedAtInteractable != InputController.I().lookingAt
			|| lastSelectedHotbarItem != CurSelectedItem())
		{
			forceNewCalc = true;
		}

		if (!forceNewCalc)
		{
			return;
		}

		interactableChangedRecently = false;
		lastLookedAtInteractable = InputController.I().lookingAt;
		lastSelectedHotbarItem = CurSelectedItem();
		
		// Each interaction gets the same target and hotbar item, plus its slot index 0–2, which
		// matches tooltips and the Context1–3 icons.
		interact0 = new PlayerInteraction(lastLookedAtInteractable, InventoryManager.I().SelectedHotbarItem(), 0);
		interact1 = new PlayerInteraction(lastLookedAtInteractable, InventoryManager.I().SelectedHotbarItem(), 1);
		interact2 = new PlayerInteraction(lastLookedAtInteractable, InventoryManager.I().SelectedHotbarItem(), 2);

		SetupTooltip(tooltips[0], interact0, 0);
		SetupTooltip(tooltips[1], interact1, 1);
		SetupTooltip(tooltips[2], interact2, 2);

		if (lastLookedAtInteractable != null)
		{
			headers = lastLookedAtInteractable.FetchHeaders();
			headersUpdated = true;
			return;
		}

		// With no target the headers are emptied, and headersUpdated is still set so Update hides
		// the header.
		headers = new string[0];
		headersUpdated = true;
	}

	/// <summary>
	/// Compares templates, so switching between items that share a template does not trigger a
	/// recompute.
	/// </summary>
	CollectableItem CurSelectedItem()
	{
		if (InventoryManager.I().SelectedHotbarItem() != null)
		{
			return InventoryManager.I().SelectedHotbarItem().template;
		}
		return null;
	}

	/// <summary>
	/// DetermineAction runs before the strings and costs are read. A slot with no action for an
	/// unchanged target counts as complete and is left as it is until WAIT_TO_REMOVE_OLD_TOOLTIP
	/// has passed since it was last active. Any shown action or target change refreshes
	/// lastActiveTime.
	/// </summary>
	public void SetupTooltip(ToolTip tt, PlayerInteraction pi, int index)
	{
		pi.DetermineAction();

		tt.actionString = pi.GetActionString();
		tt.energy = pi.energyCost > 0;

		// With energy depletion switched off, no energy circle or energy offset is shown.
		if (!SystemToggle.Get().energyDeplete)
		{
			tt.energy = false;
		}

		var show = tt.actionString != "null";
		// A null target counts as ID 0, the same value lastTarget starts at.
		var differentTarget = tt.lastTarget != (pi.target == null ? 0 : pi.target.GetInstanceID());

		tt.isInteractComplete = !show && !differentTarget;

		if (!show && tt.isInteractComplete)
		{
			if (!tt.CanClear())
			{
				return;
			}
		}
		else
		{
			tooltips[index].lastActiveTime = Time.time;
		}

		// lastTarget is not reset for a null target. Once any target has been seen, a null target
		// always differs from it, so the slot hides at once instead of waiting.
		if (pi.target != null)
		{
			tt.lastTarget = pi.target.GetInstanceID();
		}

		var useEnergy = tt.energy;

		if (show)
		{
			var iconAction = new string[]{"Context1", "Context2", "Context3"};
			var iconSprite = InputController.I().GetIconForAction(iconAction[index], Rewired.AxisRange.Positive, false);
			tt.btnSprite.sprite = iconSprite;

			tt.energyCircle.SetActive(tt.energy);
			tt.energyCost.text = pi.GetEnergyString();

			tt.holdIcon.SetActive(false);
			(tt.grp.transform as RectTransform).anchoredPosition = new Vector2(useEnergy ? 30 : 0, 0);
			(tt.text.transform as RectTransform).anchoredPosition = new Vector2(useEnergy ? 45 : 20, 0);
			// Energy adds 25 to the background padding and shifts the group and text right, to 30
			// and 45 instead of 0 and 20.
			SetHeaderText(tt.actionString, tt.text, tt.grp.transform.Find("bg") as RectTransform, useEnergy ? paddingThing + 25 : paddingThing);
		}
		else
		{
			// A hidden slot's hold meter is reset to empty.
			tt.holdMeter.HardSet(0);
		}

		tt.root.SetActive(show);
		GetComponentInChildren<CustomGridLayoutGroup>().UpdateGrid();
	}

	public static void CloseLatest() 
	{ 
		if (!instance) return; 
		instance.BeginClose();
	}
}
