/*
 * Runs the main game HUD. Start opens companion panels: the energy HUD when its toggle is on, the
 * hot bar, and the quest HUD when a fancy quest exists. It then shows the gummies counter only in
 * shop scenes and places the quest section to match a static show/hide preference. Each frame it
 * redraws player effect pills, reads the quest toggle and open buttons outside precision mode, and
 * fades the quest section during precision mode. Shop purchases go into purchaseQueue and are
 * shown one at a time by a coroutine that restarts itself. Closing this panel also closes the
 * energy HUD and the hot bar.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_GameHUD : UI_Panel, IRecordInstance
{
    public static UI_GameHUD instance;
    public GameObject[] pills;
    public GameObject pillsGrp; 
    public RenderUIMesh gummiesIcon;
    public TMP_Text playerMoney;
    public GameObject moneyGrp;
    
    public QuestSection hudQuests;
    public UI_DailyChallengesSection dailies;
    public RectTransform offScreen_shop, onScreen_shop;
    public RectTransform shopGrp;
    
    public AudioSequence purchaseAudio;
    public AudioSequence purchaseFailedAudio;

    private Coroutine purchaseLoopRoutine;
    public List<KeyValuePair<CollectableItem, PlayerShopManager.ShopPurchaseType>> purchaseQueue;
    
    /// <summary>
    /// Static, so the choice outlives any one instance of the panel; quests show only when this and
    /// UI_QuestPanel.Applicable() are both true.
    /// </summary>
    private static bool questsShown_preference = true;

    public float timeOffset = 0f;

    public void RecordInstance()
    {
        instance = this;
    }

    public override float fontSizeScale => 1.15f;
    public override int panelSizeScale => 125;

    void Start()
    {
        if (SystemToggle.Get().energyHUD)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_EnergyHUD>();
        }
        ManagerSingleton<UIManager>.I().GetPanel<UI_HotBar>();

        if (ManagerSingleton<QuestManager>.I().GetFancyHUDQuest())
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_QuestHUD>();
        }

        // Hidden first; the coroutine then waits for the current scene and turns the group on only
        // in shops.
        moneyGrp.SetActive(false);
        StartCoroutine(ActivateMoneyGrp());
        RefreshQuestHUD();
        Tooltips();
        
        // The instant slide puts the quest section on its starting side without animation.
        ManagerSingleton<UIManager>.I().SlideSection_Instant(hudQuests.transform.parent,
            CanShowQuests() ? hudQuests_onScreen : hudQuests_offScreen, CanShowQuests());
    }

    void Tooltips()
    {
        hudQuests_tt.gameObject.SetActive(UI_QuestPanel.Applicable());
        // The second tooltip shows only while quests are visible; the first one's label flips
        // between hide and show.
        tt_2.gameObject.SetActive(UI_QuestPanel.Applicable() && CanShowQuests());
        hudQuests_tt.GetComponentInChildren<TMP_Text>().text =
            CanShowQuests() ? TextObject.Create("UI_General/questHideTooltip", "hide").ToString() :
            TextObject.Create("UI_General/questShowTooltip", "show").ToString();
    }

    bool CanShowQuests()
    {
        return UI_QuestPanel.Applicable() && questsShown_preference;
    }
    
    public static void TryToRefreshQuestHUD()
    {
        if (instance == null) return;
        instance.RefreshQuestHUD();
    }

    public  void RefreshQuestHUD()
    {
        hudQuests.Refresh();
        dailies.Refresh();
    }

    public void ShowShopPurchase(CollectableItem itemBought, PlayerShopManager.ShopPurchaseType type, Vector3 transferPos,
        Vector3? itemPos = null)
    {
        // A purchase type of None takes the else path, which shoots the item into the inventory
        // from transferPos to itemPos, so itemPos must be supplied then.
        if (type != PlayerShopManager.ShopPurchaseType.None)
        {
            HelperMonkey.GoodsExchange(itemBought, PurchaseHook.Currency.gummies, transferPos);
            StartCoroutine(ActivateMoneyGrp());
        }
        else
        {
            var ni = HelperMonkey.ShootInventoryItem();
            ni.SetPositions(transferPos, true, itemPos.Value);
            ni.Go_New(itemBought.sprite, false);
        }

        if (purchaseQueue == null)
        {
            purchaseQueue = new  List<KeyValuePair<CollectableItem, PlayerShopManager.ShopPurchaseType>>() ;
        }
        purchaseQueue.Add(new KeyValuePair<CollectableItem, PlayerShopManager.ShopPurchaseType>(itemBought, type));
        
        // Only one display coroutine runs at a time; purchases made while it runs wait in the
        // queue.
        if (purchaseLoopRoutine == null)
        {
            purchaseLoopRoutine = StartCoroutine(ShowPurchaseRoutine());
        }
    }

    /// <summary>
    /// Shows the head of the queue: sets its icon and the bonus stat colour and name, plays the
    /// success or failed sound, and slides the banner in for 3 seconds and back out. It then drops
    /// the entry and restarts itself while entries remain, otherwise clears purchaseLoopRoutine so
    /// ShowShopPurchase can start a new one.
    /// </summary>
    IEnumerator ShowPurchaseRoutine()
    {
        shopGrp.Find("iconBg/icon").GetComponent<Image>().sprite = purchaseQueue[0].Key.sprite;
        // The purchase type enum is cast to an index into saleStats, so the two must be in the
        // same order.
        shopGrp.Find("bonus/stat").GetComponent<Image>().color = PlayerShopLibrary.Get().saleStats[(int)purchaseQueue[0].Value].bgColor;
        shopGrp.Find("bonus/stat/statTxt").GetComponent<TMP_Text>().text = PlayerShopLibrary.Get().saleStats[(int)purchaseQueue[0].Value].statName;
        
        yield return new WaitForSeconds(0.1f);

        if (purchaseQueue[0].Value == PlayerShopManager.ShopPurchaseType.None)
        {
            ServiceSingleton<AudioManager>.I().PlaySequence(purchaseFailedAudio);
        }
        else
        {
            ServiceSingleton<AudioManager>.I().PlaySequence(purchaseAudio);
        }

        ManagerSingleton<UIManager>.I().SlideSection(shopGrp, offScreen_shop, onScreen_shop, true, 1f);
        yield return new WaitForSeconds(3f);
        ManagerSingleton<UIManager>.I().SlideSection(shopGrp, onScreen_shop, offScreen_shop, false, 1f);
        yield return new WaitForSeconds(0.1f);
        // Removed only after the banner slides out, so the shown item stays at index 0 for the
        // whole display.
        purchaseQueue.RemoveAt(0);

        if (purchaseQueue.Count > 0)
        {
            purchaseLoopRoutine = StartCoroutine(ShowPurchaseRoutine());
        }
        else
        {
            purchaseLoopRoutine = null;
        }
    }
    
    IEnumerator ActivateMoneyGrp()
    {
        var currScene = SceneInfo.Current();
        // Polls once per frame until a scene is known, since shop visibility depends on it.
        while (currScene == null)
        {
            yield return null;
            currScene = SceneInfo.Current();
        }

        if (currScene.isShop)
        {
            moneyGrp.SetActive(true);
            gummiesIcon.Render(GraphicsLibrary.Get().gummiesMesh, GraphicsLibrary.Get().justForGummies, null);
            int m = ManagerSingleton<InventoryManager>.I().money;
            // Money count followed by the gummy name that QuantifiedName gives for that count.
            playerMoney.text = $"{m.ToString()} {ItemLibrary.Get().gummy.QuantifiedName(m)}";
        }
        else
        {
            moneyGrp.SetActive(false);
        }
    }

    void Update()
    {
        ShowEffectTimes();
        InputStuff();

        bool precMode = ManagerSingleton<InputController>.I().inPrecisionMode;
        // Acts only when precision mode changes; HideEntireQuestHud stores the new state.
        if (precMode != mWasInPrecisionMode)
        {
            HideEntireQuestHud(precMode);
        }
    }

    bool mWasInPrecisionMode = false;

    private void HideEntireQuestHud(bool inPercMode)
    {
        mWasInPrecisionMode = inPercMode;
        // Hides by alpha only; the section's slide position is left as it is.
        hudQuestsParent.alpha = inPercMode ? 0f : 1f;
    }

    void InputStuff()
    {
        // Input is ignored while closing or outside the game's normal state.
        if (closing) return;
        if (!ServiceSingleton<GameManager>.I().InNormalState()) return;

        InputController inpController;
        Rewired.Player user;
        InputController.GetInputObjects(out inpController, out user);

        if (inpController.inPrecisionMode == false)
        {
            if (inpController.QuestToggleBtn(user))
            {
                // Flips the stored preference; QuestShown_Toggled then slides the section and
                // refreshes the tooltips.
                questsShown_preference = !questsShown_preference;
                QuestShown_Toggled();
            }

            if (inpController.OpenQuestBtn(user))
            {
                UI_QuestPanel.OpenIfApplicable();
            }
        }
    }

    public void QuestShown_Toggled()
    {
        // Slides from off to on screen when quests can show, otherwise the reverse; the last
        // argument passes the visibility.
        if (CanShowQuests())
        {
            ManagerSingleton<UIManager>.I().SlideSection( hudQuests.transform.parent, hudQuests_offScreen, hudQuests_onScreen,
                CanShowQuests());
        }
        else
        {
            ManagerSingleton<UIManager>.I().SlideSection( hudQuests.transform.parent, hudQuests_onScreen, hudQuests_offScreen,
                CanShowQuests());
        }

        Tooltips();
        TryToRefreshQuestHUD();
    }

    public override void OnPanelIsClosing()
    {
        UI_EnergyHUD.CloseInstance();
        UI_HotBar.CloseLatest();
        
        foreach (RenderUIMesh renderer in GetComponentsInChildren<RenderUIMesh>())
        {
            renderer.End(0.05f);
        }
    }

    void Awake()
    {
        EffectsChanged();
    }

    /// <summary>
    /// Called every frame: it first re-syncs pill visibility and group size, then writes each
    /// active effect's description and remaining time into its pill.
    /// </summary>
    public void ShowEffectTimes()
    {
        EffectsChanged();
        HarvestedItem.PlayerEffect[] slots = ManagerSingleton<InventoryManager>.I().playerEffectSlots;
        if (slots == null || slots.Length == 0)
        {
            return;
        }

        for (int i = 0; i < pills.Length; i++)
        {
            // A pill with no matching slot, a null slot or an IsNull effect is hidden.
            bool hasEffect = !HelperMonkey.OutOfRange(i, slots.Length)
                && slots[i] != null
                && !slots[i].IsNull();
                       
            if (pills[i] != null)
            {
                pills[i].SetActive(hasEffect);
            }

            if (hasEffect)
            {
                int duration = ManagerSingleton<InventoryManager>.I().playerEffectSlots[i].duration;
                // Duration is read as minutes; e.g. 90 gives TimeSpan 01:30:00, whose first five
                // characters "01:30" go inside the coloured brackets.
                System.TimeSpan t = new System.TimeSpan(0, duration, 0);
                string st = t.ToString().Substring(0, 5);
                st = "<color=#2b2639>([time])</color>".Replace("[time]", st);
                    
                float value = slots[i].value;
                if (pills[i] != null)
                {
                    var desc = EffectDescription(i);
                    // Only indexes with a description get text, and others show an empty label;
                    // the speed text puts the effect value into {0}.
                    pills[i].GetComponentInChildren<TMP_Text>().text = desc == null ? "" : desc.ToString(value.ToString()) + st;
                }
            }
        }
    }

    /// <summary>
    /// The slot index is compared directly with effect enum values, so slot i is described as the
    /// effect whose value is i.
    /// </summary>
    public TextObject EffectDescription(int index)
    {
        switch (index)
        {
            case (int)HarvestedItem.ItemConsumeEffect.incRunSpeed: return TextObject.Create("UI_General/HudPlayerEffect_speedBoostDesc", "+{0}% speed");
            case (int)HarvestedItem.ItemConsumeEffect.groggy: return TextObject.Create("UI_General/HudPlayerEffect_groggyStatusDesc", "groggy");
            default:
                return null;
        }        
    }

    /// <summary>
    /// Counts occupied slots that have a pill and shows or hides each such pill. It then sizes the
    /// group at width 189 to heightPerPill per shown pill plus padding, and hides the group when
    /// none show; e.g. two effects with heightPerPill 40 and padding 10 give height 90.
    /// </summary>
    public void EffectsChanged()
    {
        int n = 0;
        if (ManagerSingleton<InventoryManager>.I().playerEffectSlots != null
         && ManagerSingleton<InventoryManager>.I().playerEffectSlots.Length != 0)
        {
            for (int i = 0; i < ManagerSingleton<InventoryManager>.I().playerEffectSlots.Length; i++)
            {
                // Slots without a pill object are skipped and not counted.
                if (pills[i] == null)
                {
                    continue;
                }

                HarvestedItem.PlayerEffect e = ManagerSingleton<InventoryManager>.I().playerEffectSlots[i];
                bool hasEffect = e != null && !e.IsNull();

                if (hasEffect)
                {
                    n += 1;
                }
                    
                pills[i].SetActive(hasEffect);
            }
        }
        
        pillsGrp.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(189, heightPerPill*n + padding);
        pillsGrp.SetActive(n>0);
    }
    
    public Transform hudQuests_offScreen;  
    public Transform hudQuests_onScreen;
    public CanvasGroup hudQuestsParent; 
    public CanvasGroup hudQuests_tt, tt_2;
    
    public float heightPerPill, padding;
    
    public static void CloseLatest()
    {
        if (!instance)
        {
            return;
        }
        instance.BeginClose();
    }
}
