/*
 * Plays back the shop's purchase history after a shop session, applying each sale's XP one entry
 * at a time with animation, and then ends the session. Init fills the list through
 * RenderHistoryItem, where each row starts at zero scale, and starts AnimateAllStats. That
 * coroutine walks the entries from last to first, scrolls to each row, adds its XP through
 * AddShopXP (which handles level-ups and upgrade points), updates the totals and waits on
 * AnimateStat's scale tween. Each frame, Update eases the list toward desiredAP until finished,
 * smooths the XP meter through RenderXP, turns cancel into skipping animation waits and turns
 * confirm into DoneBtn. DoneBtn works only once finished: it shows a token reward if levels were
 * gained, returns the game to the normal state through SummaryEnded and calls HarshCleanShop.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;
using SoldeNix;

using Prime31.ZestKit;

public class UI_PlayerShopSummary : UI_Panel, IRecordInstance {

    public static UI_PlayerShopSummary instance;
    public ListBehaviourHandler list;
    public delegate void DoThis();
    /// <summary>
    /// Invoked at most once per subscription, because ActionIfApplicable clears it right after
    /// calling it.
    /// </summary>
    public static event DoThis action;
    [Header("Animation Transition Settings")]
    public float wait = 0.1f;
    public float time = 0.1f;
    public EaseType ease;
    public float initialDelay = 0.2f;
    [Header("Object Variables")]
    public TMP_Text xpText_total;
    public TMP_Text levelText;
    public TMP_Text upgradePointsText;
    public UI_LinearMeter meter;
    public GameObject noItemsObj;
    public TMP_Text sumXp;
    public TMP_Text sumGummies;


    /// <summary>
    /// Target anchored position for the list, set per row by AnimateAllStats and approached
    /// gradually in Update.
    /// </summary>
    Vector2 desiredAP;
    public const float scrollSpeed = 10;
    /// <summary>
    /// Set by the cancel button, and it makes AnimateStat stop waiting on the tween and skip the
    /// pause between rows.
    /// </summary>
    bool cancelAnimation;
    float sumXpAmt;
    float sumGummiesAmt;
    /// <summary>
    /// Displayed XP value that trails playerShopXP, so the meter and text fill smoothly.
    /// </summary>
    private float totalXP_lerped;
    /// <summary>
    /// Becomes true after the last row is animated; it lets DoneBtn close the panel and hands
    /// scrolling over to the scroller.
    /// </summary>
    bool finished;
    public SimpleScroller2 scroller;
    /// <summary>
    /// Counts the level-ups gained during this summary, and it becomes the quantity of the token
    /// reward shown in DoneBtn.
    /// </summary>
    int upgradePointsToAlertUser;

    public void RecordInstance() {
        instance = this;
    }

    internal static void ActionIfApplicable() {
        if(action != null) {
            action();
            action = null;
        } 
    }

    /// <summary>
    /// With debug set, ten dummy entries are added before the list is filled, so they are drawn and
    /// animated like real ones.
    /// </summary>
    public void Init(bool debug = false) {
        if(debug) {
            AddDummyPurchases();
        }

        //Spawn the modal
        ManagerSingleton<UIManager>.I().GetPanel<UI_GenericModal>(null, 2);

        list.renderDelegate += RenderHistoryItem;
        // The row count comes from purchaseHistory, and RenderHistoryItem reads the same list by
        // index.
        list.FillList(ManagerSingleton<PlayerShopManager>.I().purchaseHistory.Count);

        if(ManagerSingleton<PlayerShopManager>.I().purchaseHistory.Count == 0) {
            noItemsObj.SetActive(true);
        } else {
            noItemsObj.SetActive(false);
        }

        MyContentSizeFitter.RefitThese(GetComponentsInChildren<MyContentSizeFitter>());
        // The coroutine's first statement yields a frame, so the text resets below run before any
        // stat is animated.
        StartCoroutine(AnimateAllStats());

        sumXp.text = "0";
        sumGummies.text = "0";
        levelText.text = ManagerSingleton<PlayerShopManager>.I().playerShopLevel.ToString();
        upgradePointsText.text = ManagerSingleton<PlayerShopManager>.I().upgradePoints.ToString();
    }

    void AddDummyPurchases() {
        for(int i = 0; i < 10; i++) {
            ManagerSingleton<PlayerShopManager>.I().AddPurchaseEntry(ItemLibrary.Get().gember,1,PlayerShopManager.ShopPurchaseType.Good,
                HelperMonkey.PercentBasedChance(50, 100), HelperMonkey.PercentBasedChance(50, 100),Random.Range(10,100),Random.Range(10,100));
        }
    }

    IEnumerator AnimateAllStats() {
        yield return null;
        yield return null;
        // Waits in real time, so a paused time scale does not hold the animation back.
        yield return new WaitForSecondsRealtime(initialDelay);
        List<GameObject> copy = HelperMonkey.ArrayToList(list.uiList.items);
        List<GameObject> reverse = HelperMonkey.ArrayToList(list.uiList.items);
        // reverse holds the list items last to first, while copy keeps their original order.
        reverse.Reverse();

        for(int i = 0; i < ManagerSingleton<PlayerShopManager>.I().purchaseHistory.Count;i++) {
            int actual = copy.IndexOf(reverse[i]);
            var rt = reverse[i].transform as RectTransform;
            float y = rt.anchoredPosition.y;
            var parent = rt.parent as RectTransform;
            // The parent's target y is the negated row y: a row at y = -300 gives a target of 300,
            // which brings that row into view.
            var parAP = new Vector2(parent.anchoredPosition.x,-y);

            // The first row snaps into place at once, and later rows are approached by the lerp in
            // Update.
            if(i == 0) {
                parent.anchoredPosition = parAP;
            }

            desiredAP = parAP;
            int historyCount = ManagerSingleton<PlayerShopManager>.I().purchaseHistory.Count;
            // The history is read from the end to match the reversed items: with 5 entries, i = 0
            // reads entry 4.
            int amt = ManagerSingleton<PlayerShopManager>.I().purchaseHistory[(historyCount -1) - i].xpAmount;

            AddShopXP(amt);

            levelText.text = ManagerSingleton<PlayerShopManager>.I().playerShopLevel.ToString();
            upgradePointsText.text = ManagerSingleton<PlayerShopManager>.I().upgradePoints.ToString();
            sumXpAmt += amt;
            sumGummiesAmt += ManagerSingleton<PlayerShopManager>.I().purchaseHistory[(historyCount -1) - i].gummiesPrice;
            sumXp.text = $"{sumXpAmt}";
            sumGummies.text = $"{sumGummiesAmt}";

            // Waits for this row's animation before the next entry's XP is applied.
            yield return StartCoroutine(AnimateStat(rt));
        }

        finished = true;       
    }

    IEnumerator AnimateStat(RectTransform toAnimate) {
        meter.sound = true;
        // Scales the row from the zero scale set in RenderHistoryItem up to one, independent of
        // the time scale.
        var t = toAnimate.ZKlocalScaleTo(Vector3.one,time).setEaseType(ease).setIsTimeScaleIndependent();

        t.start();

        while(t.isRunning() && !cancelAnimation) {
            yield return null;
        }

        ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().playerXP);

        // After a cancel, rows are separated by a single frame instead of the wait time.
        if(cancelAnimation) {
            yield return null;
        } else {
            yield return new WaitForSecondsRealtime(wait);
        }
        meter.sound = false;
    }

    public void RenderHistoryItem(int index,Transform root) {
        // Rows start hidden at zero scale until AnimateStat reveals them.
        root.localScale = Vector3.zero;

        var history = ManagerSingleton<PlayerShopManager>.I().purchaseHistory;

        var entry = history[index];

        // An entry with no sold item shows no sprite and the name "Error".
        root.Find("stat_details/sprite").GetComponent<Image>().sprite = entry.soldItem != null ? entry.soldItem.sprite : null;
        
        root.Find("stat_details/nameTxt").GetComponent<TMP_Text>().text = entry.soldItem != null ? entry.soldItem.dispName : "Error";
        root.Find("stat_details/gummy_area/gummies").GetComponent<TMP_Text>().text = entry.gummiesPrice.ToString();
        root.Find("stat_details/xpTxt").GetComponent<TMP_Text>().text = "+ " + entry.xpAmount.ToString() + " xp";

        var bonusTransform = root.Find("stat_details/bonus").transform;
        var statObj = bonusTransform.Find("stat").gameObject;
        var txtObj = bonusTransform.Find("txt").gameObject;

        // The base tag's colour and name are taken from saleStats at the purchase type's integer
        // value.
        statObj.GetComponent<Image>().color = PlayerShopLibrary.Get().saleStats[(int)entry.purchaseType].bgColor;
        statObj.GetComponentInChildren<TMP_Text>().text = PlayerShopLibrary.Get().saleStats[(int)entry.purchaseType].statName;

        // The preferred and event bonuses each clone the separator text and the stat tag into the
        // bonus container; the clones stay active while the template text object is hidden below.
        if(entry.prefered) {
            Instantiate(txtObj,bonusTransform);
            var prefered = Instantiate(statObj,bonusTransform);
            prefered.GetComponent<Image>().color = PlayerShopLibrary.Get().preferedStat.bgColor;
            prefered.GetComponentInChildren<TMP_Text>().text = PlayerShopLibrary.Get().preferedStat.statName;
        }

        if(entry.eventItem) {
            Instantiate(txtObj,bonusTransform);
            var eventStat = Instantiate(statObj, bonusTransform);
            eventStat.GetComponent<Image>().color = PlayerShopLibrary.Get().eventStat.bgColor;
            eventStat.GetComponentInChildren<TMP_Text>().text = PlayerShopLibrary.Get().eventStat.statName;
        }

        txtObj.SetActive(false);

        // Rebuilds the layout immediately so the added clones are placed in this same call.
        LayoutRebuilder.ForceRebuildLayoutImmediate(bonusTransform.GetComponent<RectTransform>());
    }

    private void Update() {
        RenderXP();
        // Once finished, the lerp stops and SimpleScroller2 takes over scrolling.
        if(!finished)
            list.transform.AsRect().anchoredPosition = Vector2.Lerp(list.transform.AsRect().anchoredPosition,desiredAP, Time.unscaledDeltaTime * scrollSpeed);
        else
            scroller.enabled = true;

        // Input is ignored while the panel opens or closes, but the XP display and scrolling above
        // still update.
        if(closing || opening)
            return;

        InputController input;
        Rewired.Player rewiredPlayer;

        InputController.GetInputObjects(out input, out rewiredPlayer);

        if(input.CancelBtn(rewiredPlayer)) {
            cancelAnimation = true;
        }

        // Confirm goes through DoneBtn, which does nothing until every row has been animated.
        if(input.ConfirmButton(rewiredPlayer, false)) {
            DoneBtn();
        }
    }

    public static int GetCurrentCap() {
        // The cap is fetched for the current level, and a result of zero or less is replaced by
        // the last entry of shopXpCaps.
        int cap = HelperMonkey.SafeFetch(ManagerSingleton<PlayerShopManager>.I().playerShopLevel,PlayerShopLibrary.Get().shopXpCaps);                                                            
        
        if(cap <= 0) {
            cap = PlayerShopLibrary.Get().shopXpCaps[PlayerShopLibrary.Get().shopXpCaps.Length - 1];
        }

        return cap;
    }

    /// <summary>
    /// Loops while the XP reaches the current cap, subtracting the cap each time, so one gain can
    /// give several levels. For example, with caps of 100, 90 XP plus 130 becomes 220, then 120,
    /// then 20, giving two levels and two points.
    /// </summary>
    void AddShopXP(int by) {
        ManagerSingleton<PlayerShopManager>.I().playerShopXP += by;

        //Iterate xp caps
        while(true) {

            //Fetch xp cap
            int cap = GetCurrentCap();

            if(ManagerSingleton<PlayerShopManager>.I().playerShopXP < cap) {
                //Did not exceed, break the loop
                break;
            } else {
                //Exceeds, level up.
                ManagerSingleton<PlayerShopManager>.I().playerShopXP -= cap;
                // The level is raised before the next pass, so GetCurrentCap returns the next
                // level's cap.
                ManagerSingleton<PlayerShopManager>.I().playerShopLevel++;
                HelperMonkey.I().PopThis(xpText_total.transform.parent);
                ManagerSingleton<PlayerShopManager>.I().upgradePoints++;
                upgradePointsToAlertUser++;
            }
        }
    }

    private void RenderXP() {

        // When XP drops after a level-up, the display jumps down at once rather than easing down;
        // upward changes then ease in at four times the unscaled frame time.
        if(ManagerSingleton<PlayerShopManager>.I().playerShopXP < totalXP_lerped) {
            totalXP_lerped = ManagerSingleton<PlayerShopManager>.I().playerShopXP;
        }

        totalXP_lerped = Mathf.Lerp(totalXP_lerped, ManagerSingleton<PlayerShopManager>.I().playerShopXP, Time.unscaledDeltaTime * 4f);
        
        meter.HardSet(totalXP_lerped, GetCurrentCap());

        xpText_total.text = $"{Mathf.RoundToInt(totalXP_lerped)}/{GetCurrentCap()} xp";
    }

    /// <summary>
    /// Ignored during transitions and until AnimateAllStats has set finished.
    /// </summary>
    public void DoneBtn() {
        if(closing || opening)
            return;

        if(!finished) {
            return;
        }

        BeginClose();

        UI_GenericModal.CloseIfInstanced();

        // With level-ups, SummaryEnded waits for the reward panel's onClose; without them it runs
        // at once. HarshCleanShop is called in both cases.
        if(upgradePointsToAlertUser >= 1) {
            var manager = ManagerSingleton<UIManager>.I();
            manager.GetPanel<UI_JunkGet_Simple>().Go(new Reward[] { reward }, NPCName.nobody, false, true);
            //Have to hook onto it....
            if(UI_JunkGet_Simple.instance != null) {
                UI_JunkGet_Simple.instance.onClose = SummaryEnded;
            }
        } else {
            SummaryEnded();
        }

        ManagerSingleton<PlayerShopManager>.I().HarshCleanShop();
    }

    /// <summary>
    /// Builds a new Reward on each read, using the same token UUID as the catalog and a quantity
    /// equal to the level-ups gained.
    /// </summary>
    Reward reward => new Reward() { rewardType = Reward.RewardType.item, item = FullItemLibrary.Get().GetItemByUUID("277719480df38c446bbece5b75254f1f"), quantity = upgradePointsToAlertUser };

    /// <summary>
    /// Snaps the camera back to its default and returns the game to the normal state.
    /// </summary>
    void SummaryEnded() {
        CameraLerp.InstantDefault();
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.normal);
    }
}
