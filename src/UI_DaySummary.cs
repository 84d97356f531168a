/*
 * Shows the end-of-day summary. Each entry in actionsToCheck becomes one row counting the actions
 * logged since sleep, and that count is turned into XP. Awake builds the rows through the list's
 * render callback: RenderStat fills count, and RenderSpecific draws the per-item detail rows. The
 * AnimateAllStats coroutine then walks the rows from last to first. For each row it awards XP
 * through IncreaseXP, sets the scroll target and pops the row in. Update eases the scroll and XP
 * meter every frame, and once finished is set it lets confirm run DoneBtn, which resets the day in
 * AFTER and passes levelUpsHappened to the next panel.
 */
using Prime31.ZestKit;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_DaySummary : UI_Panel, IRecordInstance
{
    public static UI_DaySummary instance;
    /// <summary>
    /// Pause in real seconds after each row's pop-in; a cancelled animation waits a single frame
    /// instead.
    /// </summary>
    public float wait = 0.4f;
    public float time = .2f;
    public ListBehaviourHandler list;
    /// <summary>
    /// actionsToCheck, specifyActions, colors and xpPerStat are parallel arrays indexed by row, so
    /// the last three must be at least as long as actionsToCheck.
    /// </summary>
    public Stats.ActionType[] actionsToCheck;
    public bool[] specifyActions;
    public Color[] colors;
    public float[] xpPerStat;
    public EaseType ease;
    public TMP_Text xpText_total;
    /// <summary>
    /// Scroll target for the list; Update eases toward it until the summary is finished.
    /// </summary>
    Vector2 desiredAP;
    public const float scrollSpeed = 10;
    /// <summary>
    /// Per-row totals written by RenderStat and read by GetXP, so it is allocated before the list
    /// is filled.
    /// </summary>
    int[] count;
    /// <summary>
    /// Holds the detail entries of the row most recently rendered; RenderSpecific indexes into
    /// whichever list was stored last.
    /// </summary>
    List<Stats.LoggedAction> specificActions;
    public static event DoThis action;
    public delegate void DoThis();

    public float offset;

    /// <summary>
    /// Set by the cancel button; from then on every remaining row skips waiting for its tween and
    /// its pause. Nothing in this class clears it.
    /// </summary>
    bool cancelAnimation;
    public UI_LinearMeter meter;
    public TMP_Text levelText;
    /// <summary>
    /// Displayed XP value that trails the real playerXP so the meter and text count up smoothly.
    /// </summary>
    float totalXP_lerped;

    public void RecordInstance()
    {
        instance = this;
    }

    /// <summary>
    /// Invokes any subscribers once and then clears the event, so a later call does nothing until
    /// something subscribes again.
    /// </summary>
    internal static void ActionIfApplicable()
    {
        if (action != null)
        {
            action();
            action = null;
        }
    }

    /// <summary>
    /// Each entry is the level reached by one level-up, so gaining two levels adds two entries.
    /// </summary>
    static List<int> levelUpsHappened;

    public void Awake()
    {
        levelUpsHappened = new List<int>();
        // count must exist before FillList below, because RenderStat writes count[index] for each
        // row.
        count = new int[actionsToCheck.Length];
        ManagerSingleton<UIManager>.I().GetPanel<UI_GenericModal>(null, 2);

        list.renderDelegate += RenderStat;
        list.FillList(actionsToCheck.Length);

        // Refits the size fitters after RenderStat has changed row heights.
        MyContentSizeFitter.RefitThese(GetComponentsInChildren<MyContentSizeFitter>());

        StartCoroutine(AnimateAllStats());
    }

    IEnumerator AnimateAllStats()
    {
        // Row positions are read only after two frames have passed since Awake filled and refitted
        // the list.
        yield return null;
        yield return null;
        // copy keeps the original order so IndexOf maps each reversed row back to its stat index;
        // with three rows, reverse[0] is items[2] and toGetThis is 2.
        List<GameObject> copy = HelperMonkey.ArrayToList<GameObject>(list.uiList.items);
        List<GameObject> reverse = HelperMonkey.ArrayToList<GameObject>(list.uiList.items);
        reverse.Reverse();
        for (int i = 0; i < reverse.Count; i++)
        {
            int toGetThis = copy.IndexOf(reverse[i]);
            // animate!!
            RectTransform rt = reverse[i].transform as RectTransform;
            float yPos = rt.anchoredPosition.y;

            // Moving the parent to minus the row's y brings that row into view. The first row
            // snaps there; later rows only update desiredAP, which Update eases toward.
            RectTransform statsRT = rt.parent as RectTransform;
            Vector2 newAncPos = new Vector2(statsRT.anchoredPosition.x, -yPos);
            if (i == 0)
                statsRT.anchoredPosition = newAncPos;
            desiredAP = newAncPos;

            // XP is added before the level text is refreshed, so the text already reflects any
            // level-ups this row caused.
            int xP = GetXP(toGetThis);
            IncreaseXP(xP);

            // Rows that earned nothing show an empty XP label rather than "+ 0 xp".
            rt.Find("stat/xp").GetComponent<TMP_Text>().text = xP == 0 ? "" : "+ " + xP.ToString() + " xp";
            levelText.text = ManagerSingleton<InventoryManager>.I().PlayerLevel.ToString();
            

            // Waiting on each row's coroutine makes the rows appear one after another; the sound
            // only plays for rows that earned XP.
            yield return StartCoroutine(AnimateStat(rt, xP > 0));
        }
        // Enables the done tooltip, hands scrolling to the scroller and allows confirm to close.
        finished = true;
        // then you get to press "Do thing"
    }

    private int GetXP(int statIndex)
    {
        // For example, an xpPerStat of 0.4 and a count of 3 gives 1.2, which rounds to 1 XP.
        int ct = count[statIndex];
        return Mathf.RoundToInt(xpPerStat[statIndex] * ct);
    }

    private IEnumerator AnimateStat(RectTransform toAnimate, bool didEarn)
    {
        // The meter's sound stays on only while an earning row animates, and it is switched off
        // again at the end.
        meter.sound = didEarn;
        // Scales the row up from the zero scale set in RenderStat. It is time-scale independent,
        // so it still runs when game time is paused.
        ITween<Vector3> t = toAnimate.ZKlocalScaleTo(Vector3.one, time).setEaseType(ease).setIsTimeScaleIndependent();
        t.start();
        // Cancelling stops the wait but not the tween itself, which still finishes scaling the
        // row.
        while (t.isRunning() && !cancelAnimation)
            yield return null;
        // The XP sound still plays for earning rows even when the animation was cancelled.
        if (didEarn)
            ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().playerXP);
        if (cancelAnimation)
            yield return null;
        else
            yield return new WaitForSecondsRealtime(wait);
        meter.sound = false;
    }

    public void RenderStat(int index, Transform root)
    {
        // Rows start invisible at zero scale until AnimateStat scales them in.
        root.localScale = Vector3.zero;
        bool doSpecific = specifyActions[index];
        Stats.ActionType action = actionsToCheck[index];
        // The -1 placeholder is always replaced by one of the branches below.
        count[index] = -1;
        (root as RectTransform).sizeDelta = new Vector2(1920, 52);
        root.Find("stat_details").gameObject.SetActive(doSpecific);

        if (doSpecific)
        {
            specificActions = FindAllActionsOfType(action);
            // The total sums each logged action's number, not the number of entries.
            count[index] = TotalCount(specificActions);

            // Nothing logged, so the row collapses back to the single-line height and hides its
            // details.
            if (count[index] == 0)
            {
                (root as RectTransform).sizeDelta = new Vector2(1920, 52);
                root.Find("stat_details").gameObject.SetActive(false);
            }
            else
            {
                ListBehaviourHandler detailsList = root.GetComponentInChildren<ListBehaviourHandler>();
                detailsList.renderDelegate += RenderSpecific;
                detailsList.FillList(specificActions.Count);

                // The row grows to fit the nested list plus 20; a detail list 200 high gives a row
                // 220 high.
                float sizeHere = (detailsList.transform as RectTransform).sizeDelta.y;
                (root as RectTransform).sizeDelta = new Vector2(1920, sizeHere + 20);
            }
        }
        else
            count[index] = ManagerSingleton<Stats.Statistics>.I().GetCountOfAction_SinceSleep(action);
        // Wraps the count in a colour tag by replacing the [n] placeholder.
        string countString = "<color=#332B4B>[n]</color>".Replace("[n]", count[index].ToString());
        string actionString = ActionText(action, countString);
        ContainedText ct = root.GetComponentInChildren<ContainedText>();

        ct.SetText(actionString);

        // Rows with a zero count use one fixed colour; others use their own entry in colors.
        ct.container.GetComponent<Image>().color = count[index] == 0 ? HelperMonkey.HexToColor(0x4643AE) : colors[index];
    }

    /// <summary>
    /// Each lookup key is "UI_DaySummary/actionString_" plus the enum name, with the English text
    /// as the default. Action types not listed return an empty string.
    /// </summary>
    private string ActionText(Stats.ActionType action, string countString)
    {
        switch (action)
        {
            case Stats.ActionType.moneyEarned:
                return TextObject.Create("UI_DaySummary/actionString_" + action.ToString(), "Gummies earned: {0}").ToString(countString);
            case Stats.ActionType.sellItem_specific:
                return TextObject.Create("UI_DaySummary/actionString_" + action.ToString(), "Items sold: {0}").ToString(countString);
            case Stats.ActionType.plantedSeed_specific:
                return TextObject.Create("UI_DaySummary/actionString_" + action.ToString(), "Seeds planted: {0}").ToString(countString);
            case Stats.ActionType.harvestCrop_specific:
                return TextObject.Create("UI_DaySummary/actionString_" + action.ToString(), "Crops harvested: {0}").ToString(countString);
            case Stats.ActionType.craftItem_specific:
                return TextObject.Create("UI_DaySummary/actionString_" + action.ToString(), "Items crafted: {0}").ToString(countString);
            case Stats.ActionType.friendshipPointsEarned_specific:
                return TextObject.Create("UI_DaySummary/actionString_" + action.ToString(), "Friendship points earned: {0}").ToString(countString);
            case Stats.ActionType.forageableCollected_specific:
                return TextObject.Create("UI_DaySummary/actionString_" + action.ToString(), "Things found: {0}").ToString(countString);
            case Stats.ActionType.winBattle:
                return TextObject.Create("UI_DaySummary/actionString_" + action.ToString(), "Dance battles won: {0}").ToString(countString);
            case Stats.ActionType.earnedBadge:
                return TextObject.Create("UI_DaySummary/actionString_" + action.ToString(), "Badges earned: {0}").ToString(countString);
        }
        return "";
    }

    /// <summary>
    /// Picks the icon by action type. The details field is cast to a crop tag, an NPC name or a
    /// badge tag depending on the type. Types not listed leave the sprite null.
    /// </summary>
    private void RenderSpecific(int index, Transform root)
    {
        Stats.LoggedAction action = specificActions[index];
        Sprite s = null;
        string sign = "x";
        switch (action.actionType)
        {
            case Stats.ActionType.craftItem_specific:
            case Stats.ActionType.sellItem_specific:
            case Stats.ActionType.forageableCollected_specific:
            case Stats.ActionType.harvestCrop_specific:
                s = action.item.Sprite;
                break;
            case Stats.ActionType.plantedSeed_specific:
                s = FullItemLibrary.Get().GetSeedItem((WorldItemManager.CropTag)action.details).Sprite;
                break;
            case Stats.ActionType.friendshipPointsEarned_specific:
                sign = "+";
                s = StaticNPCData.Get((NPCName)action.details).portrait;
                break;
            case Stats.ActionType.earnedBadge:
                // "na" is a marker that makes the number text empty for badges.
                sign = "na";
                s = Badges.BadgeObject.Get((Badges.BadgeTag)action.details).graphic;
                break;
        }
        root.Find("sprite").GetComponent<Image>().sprite = s;
        root.Find("num").GetComponent<TMP_Text>().text = sign == "na" ? "" : sign + action.number.ToString();
    }

    /// <summary>
    /// Sums the number field; entries of 3 and 5 give 8, and an empty list gives 0.
    /// </summary>
    private int TotalCount(List<Stats.LoggedAction> list)
    {
        int total = 0;
        for (int i = 0; i < list.Count; i++)
        {
            total += list[i].number;
        }
        return total;
    }

    /// <summary>
    /// Keeps matching entries in their logged order, which is the order the detail rows are drawn
    /// in.
    /// </summary>
    private List<Stats.LoggedAction> FindAllActionsOfType(Stats.ActionType action)
    {
        List<Stats.LoggedAction> listHere = new List<Stats.LoggedAction>();
        for (int i = 0; i < ManagerSingleton<Stats.Statistics>.I().loggedActionsSinceSleep.Count; i++)
        {
            if (ManagerSingleton<Stats.Statistics>.I().loggedActionsSinceSleep[i].actionType == action)
            {
                listHere.Add(ManagerSingleton<Stats.Statistics>.I().loggedActionsSinceSleep[i]);
            }
        }
        return listHere;
    }

    void Update()
    {
        // Display updates run before the opening and closing checks, so the meter and scroll keep
        // moving during transitions.
        doneTooltip.SetActive(finished);
        RenderXP();
        if (!finished)
        {
            RectTransform rt = list.transform as RectTransform;
            // Eases the list toward desiredAP at a rate of unscaledDeltaTime times scrollSpeed.
            rt.anchoredPosition = Vector2.Lerp(rt.anchoredPosition, desiredAP, Time.unscaledDeltaTime * scrollSpeed);
        }
        else
        {
            scroller.enabled = true;
        }

        // Input is ignored while the panel is opening or closing.
        if (closing)
            return;
        if (opening)
            return;
        InputController ipc;
        Rewired.Player player;
        InputController.GetInputObjects(out ipc, out player);
        if (ipc.CancelBtn(player))
            cancelAnimation = true;
        // Confirm only closes once every row has been shown.
        if (finished)
        {
            if (ipc.ConfirmButton(player, false))
                DoneBtn();
        }
    }

    public static int GetCurrentCap()
    {
        // Looks up the cap for the current level in xpCaps. A cap of zero or below is replaced
        // with the last entry, which is what lets IncreaseXP's loop end as long as that entry is
        // positive.
        int cap = HelperMonkey.SafeFetch<int>(ManagerSingleton<InventoryManager>.I().PlayerLevel, NumberLibrary.Get().xpCaps);
        if (cap <= 0)
            cap = NumberLibrary.Get().xpCaps[NumberLibrary.Get().xpCaps.Length - 1];
        return cap;
    }

    /// <summary>
    /// Adds the XP, then levels up repeatedly while XP is at or above the cap, reading the cap
    /// again each pass because it depends on the level. For example, XP 90 with a cap of 100 plus
    /// 130 gives 220, then 120 at the next level; a next cap of 150 stops the loop there.
    /// </summary>
    private void IncreaseXP(int by)
    {
        ManagerSingleton<InventoryManager>.I().playerXP += by;

        // check level up
        while (true)
        {
            int cap = GetCurrentCap();
            if (ManagerSingleton<InventoryManager>.I().playerXP < cap)
                break;
            ManagerSingleton<InventoryManager>.I().playerXP -= cap;
            ManagerSingleton<InventoryManager>.I().PlayerLevel++;
            levelUpsHappened.Add(ManagerSingleton<InventoryManager>.I().PlayerLevel);
            HelperMonkey.I().PopThis(xpText_total.transform.parent, true, 1f);
        }
    }

    private void RenderXP()
    {
        // When the real XP drops after a level-up subtraction, the displayed value snaps down
        // instead of easing backwards.
        if (ManagerSingleton<InventoryManager>.I().playerXP < totalXP_lerped)
            totalXP_lerped = ManagerSingleton<InventoryManager>.I().playerXP;
        totalXP_lerped = Mathf.Lerp(totalXP_lerped, ManagerSingleton<InventoryManager>.I().playerXP, Time.unscaledDeltaTime * 4f);
        // Eases toward the real XP at unscaledDeltaTime times 4 before the meter and text are
        // drawn.
        meter.HardSet(totalXP_lerped, GetCurrentCap());
        
        xpText_total.text = Mathf.RoundToInt(totalXP_lerped).ToString() + "/" + GetCurrentCap().ToString() + " xp";
    }

    /// <summary>
    /// Runs only when the panel is fully open and all rows are finished. The day is reset before
    /// the close begins, and then either the ooblet summary or the level-up panel follows.
    /// </summary>
    public void DoneBtn()
    {
        if (closing)
            return;
        if (opening)
            return;
        if (!finished)
            return;
        AFTER();
        BeginClose();
        if (levelUpsHappened.Count == 0)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_OobletSummary>().Init();
        }
        else
        {
            // level up!!
            ManagerSingleton<UIManager>.I().GetPanel<UI_PlayerLevelUp>().Init_PlayerLevelUp(levelUpsHappened);
            // The list has been handed to the level-up panel; Awake allocates a new one.
            levelUpsHappened = null;
        }
    }

    /// <summary>
    /// Clears the day's logs and advances world state for the next day: regrowth, the weather tag,
    /// herds, daily challenges, pet flags and town projects. It then bumps the sleep-related
    /// counters.
    /// </summary>
    private void AFTER()
    {
        #region clear your log and prepare the day!
        ManagerSingleton<Stats.Statistics>.I().loggedActionsSinceSleep = new List<Stats.LoggedAction>();
        ManagerSingleton<Stats.Statistics>.I().battleMovesUsedToday = new List<BattleMove_New>();
        RegionLog.Get(SceneTag.newBadgetown_whitebox).MysteryCanGroups_GrowTime_DayEnd(SceneTag.newBadgetown_whitebox);

        // A snowy day whose snowOccured count is below 2 can never become gleamy. Otherwise a
        // gleamy day that doesn't roll again reverts to sunny.
        var colourful = HelperMonkey.PercentBasedChance(3, 100);
        if (ServiceSingleton<GameManager>.I().todayTag == GameManager.DayTag.snowy && ManagerSingleton<Stats.Statistics>.I().GetCountOfAction(Stats.ActionType.snowOccured) < 2)
            colourful = false;
        if (colourful)
            ServiceSingleton<GameManager>.I().SetTodayTag(GameManager.DayTag.gleamy);
        else if (ServiceSingleton<GameManager>.I().todayTag == GameManager.DayTag.gleamy)
            ServiceSingleton<GameManager>.I().SetTodayTag(GameManager.DayTag.sunny);
        // The herd reset receives the same roll that decided the gleamy tag.
        RegionLog.ResetHerds_STATIC(colourful);
        ManagerSingleton<QuestManager>.I().BeginDailyChallenges();
        foreach (PlayerOoblet po in ManagerSingleton<OobletManager>.I().playerOoblets)
            po.petToday = false;

        for (int i = 0; i < ManagerSingleton<WorldManager>.I().townProjects.Length; i++)
        {
            // Empty town-project slots are skipped.
            if (ManagerSingleton<WorldManager>.I().townProjects[i] != null)
                ManagerSingleton<WorldManager>.I().townProjects[i].EV().OnDayEnd();
        }
        TownProjectState.TickAll();
        #endregion 

        #region record some stuff
        // Increments once per completed summary.
        ServiceSingleton<GameManager>.I().overnightSleepCounter++;
        WildlandsChallenge.NewDay();
        // Counts only while the Pantsabear Hill chain is done and the Dirigible chain is not.
        if (EventChain_PantsabearHill.GetES() == EventChain_PantsabearHill.EventState.done && EventChain_Dirigible.instance.GetES() != EventChain_Dirigible.EventState.done)
            ManagerSingleton<QuestManager>.I().tippytopBecomeActiveAfterSleepCount++;
        #endregion
    }

    /// <summary>
    /// Stays disabled while rows animate and is switched on by Update once finished is true.
    /// </summary>
    public SimpleScroller2 scroller;
    public GameObject doneTooltip;
    bool finished;
}
