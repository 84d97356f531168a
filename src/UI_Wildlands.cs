/*
 * Drives the Wildlands challenge panel. It shows the current challenge from WildlandsChallenge, a
 * one-item deposit slot for seed challenges, the list of ooblets left in the Wildlands, and a
 * points meter with the reward for the next level. Init must run on open; it calls Refresh, which
 * reloads the challenge into c and redraws each section, and most actions end by calling Refresh
 * again. Finishing a challenge starts the MeterInc coroutine, which animates the meter and then
 * shows a level-up panel whose closing hands out the level reward. The earning flag, set while
 * that coroutine runs, blocks closing, retrieving and depositing.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using Articy.OobletsAOWT.GlobalVariables;

public class UI_Wildlands : UI_Panel, IRecordInstance
{
    /// <summary>
    /// Set by RecordInstance and read by CloseIfNotClosed.
    /// </summary>
    public static UI_Wildlands instance;
    public ContainedText challengeHeader;
    public ContainedText challengeDetails;
    public TMPro.TMP_Text curLevel;
    public TMPro.TMP_Text nextLevel;
    public TMPro.TMP_Text points;
    /// <summary>
    /// The challenge as of the last Refresh, or null when there is none; other methods read it
    /// without fetching it again.
    /// </summary>
    WildlandsChallenge c;

    public UI_LinearMeter pointsMeter;
    public AltButtonJuice2 doneChallengeBtn;
    public AltButtonJuice2 cancelChallengeBtn;

    public ListBehaviourHandler deposit_lbh;

    public GameObject challengeContainer;
    public GameObject noChallengeContainer;
    public GameObject ready;
    public GameObject checkbox;

    /// <summary>
    /// Points per second of unscaled time that MeterInc adds to the meter.
    /// </summary>
    public float speeeed;

    public ContainedText rewardName1;
    public TMPro.TMP_Text rewardName2;
    public Image rewardSprite;

    public void RecordInstance() => instance = this;
    public OobletListRenderer oobletList;
    public const bool discreteRewardsInsteadOfPointsTowardsLevels = true;
    public GameObject rewardSection;
    /// <summary>
    /// True while MeterInc runs; Update, RetrieveOoblet and Button_AddAnOoblet do nothing while it
    /// is set.
    /// </summary>
    private bool earning = false;

    public GameObject meterSection;
    public GameObject endsSoon;
    public GameObject beginsSoon;

    /// <summary>
    /// These are filled by LocalizeStrings and stay null until it has run, so any text drawn from
    /// them needs that call first.
    /// </summary>
    internal static TextObject atLeastOneErr;
    internal static TextObject areYouSure;
    internal static TextObject oobReturned;
    internal static TextObject rehomeTooltip;
    internal static TextObject newChallengeWillBegin;
    internal static TextObject challengeWillEnd;
    internal static TextObject daySingular;
    internal static TextObject dayPlural;
    internal static TextObject minuteSingular;
    internal static TextObject minutePlural;
    internal static TextObject secondSingular;
    internal static TextObject secondPlural;
    internal static TextObject levelX;
    internal static TextObject levelUp;
    internal static TextObject seaDanglingAvailable;
    internal static TextObject nurnyAreaAvailable;
    internal static TextObject spicySpearsAvailable;
    internal static TextObject submitConf;
    internal static TextObject cancelConf;
    internal static TextObject endsTonight;

    /// <summary>
    /// Refresh runs first so that c is current for the meter and for FinishQuestOnOpen. It runs
    /// again at the end so the deposit slot is filled after RenderSlot and ConfirmSlot are hooked
    /// up.
    /// </summary>
    public void Init(bool questFinished = false)
    {
        Refresh();
        // hard is true so the meter jumps straight to the stored values, and hideIfNoMoreLevels
        // hides the meter at the top level.
        RenderMeter(ManagerSingleton<WorldManager>.I().wildlandsPoints, WildlandsSystemLibrary.Get().PointsTarget(ManagerSingleton<WorldManager>.I().wildlandsLevel), ManagerSingleton<WorldManager>.I().wildlandsLevel, true, true);
        if (questFinished) FinishQuestOnOpen();
        
        // A null list is replaced with an empty one so the copy below cannot fail.
        if (ManagerSingleton<OobletManager>.I().depositedOobletsInWildlands == null)
            ManagerSingleton<OobletManager>.I().depositedOobletsInWildlands = new List<OobletStats>();

        // The list is copied before reversing, so the stored list keeps its order while the panel
        // shows it back to front.
        List<OobletStats> os = new List<OobletStats>(ManagerSingleton<OobletManager>.I().depositedOobletsInWildlands);
        os.Reverse();

        // The ooblet still hiding for a find challenge is greyed out, and RetrieveOoblet also
        // refuses it.
        oobletList.GreyOutOoblets(new List<OobletStats> { ManagerSingleton<OobletManager>.I().hidingWildlandsOoblet });
        oobletList.Init(os, "", "retrieve", true, false);
        oobletList.SetAltSubmitAction(RetrieveOoblet);
        oobletList.Refresh(os);

        oobletList.transform.parent.GetComponent<MyContentSizeFitter>().Resize(true);

        deposit_lbh.renderDelegate += RenderSlot;
        deposit_lbh.submitDelegate += ConfirmSlot;

        Refresh();
    }

    /// <summary>
    /// Draws the single deposit slot from the quest manager's box cell: the icon shows the cell's
    /// item sprite, or is hidden when the cell is empty.
    /// </summary>
    public void RenderSlot(int index, Transform root)
    {
        InventoryCell cell = ManagerSingleton<QuestManager>.I().wildlandsBoxCell;

        var img = root.Find("btn/icon").GetComponent<Image>();
        if (cell.IsEmpty()) { img.enabled = false; }
        else { img.enabled = true; img.sprite = cell.template.sprite; }

        // For an open give-seed challenge the slot stays visible even when empty, so the player can
        // pick a seed for it.
        bool cannotResultInNoItem = c != null && !c.done && c.wildlandsChallengeType == WildlandsChallenge.WildlandsChallengeType.giveSeed;
        
        // Outside an open give-seed challenge an empty slot is hidden, so the slot only appears
        // when it holds an item.
        if (!cannotResultInNoItem && cell.IsEmpty() )
        {
            root.gameObject.SetActive(false);
        }
        else
        {
            root.gameObject.SetActive(true);
            root.GetComponentInChildren<AltButtonJuice2>().UnDisable();
            root.GetComponentInChildren<Button>().interactable = true;
        }

        // The tooltip label follows what ConfirmSlot will do: open the picker for an empty box, or
        // hand the item back.
        if (cannotResultInNoItem)
        {
            root.GetComponentInChildren<ToolTippableUI>().aButton = cell.IsEmpty() ? "choose item" : "take item";
        }
    }

    /// <summary>
    /// An empty box opens the seed picker; a filled box gives its single item back to the player's
    /// inventory and is then emptied.
    /// </summary>
    public void ConfirmSlot(int index, Transform root)
    {
        InventoryCell cell = ManagerSingleton<QuestManager>.I().wildlandsBoxCell;
        if (cell.IsEmpty()) OpenList(); else
        {
            InventoryManager.PlayerInv().Add(cell.template, 1);
            cell.amt = 0;
            Refresh();
        }
    }

    /// <summary>
    /// Opens the filtered inventory list in single-item mode. Figurines lets every item into the
    /// list, CantBePlaced disables all but the matching seeds, and a pick goes to SubmitSeed.
    /// </summary>
    void OpenList()
    {
        ManagerSingleton<UIManager>.I().GetPanel<UI_FilteredInventoryList>();
        UI_FilteredInventoryList.instance.action += SubmitSeed;
        UI_FilteredInventoryList.instance.singleItemsOnly = true;
        UI_FilteredInventoryList.instance.disableFilter += CantBePlaced;

        UI_FilteredInventoryList.instance.Init(Figurines, "Select the ooblet seed!", UI_Processor.addTooltip.ToString(), false);
    }

    bool Figurines(CollectableItem itm)
    {
        return true;
    }

    /// <summary>
    /// Returning true disables the item. With no challenge every item is disabled; otherwise any
    /// item that isn't a seed for the challenge's ooblet is.
    /// </summary>
    bool CantBePlaced(CollectableItem itm)
    {
        if (c == null) return true;
        var sd = itm as SeedItem;
        return (sd == null || sd.associatedOoblet != c.ooblet);
    }

    /// <summary>
    /// Puts one of the chosen item into the box and consumes one from the source cell, so the item
    /// moves rather than being duplicated.
    /// </summary>
    void SubmitSeed(InventoryCell cell, int amount)
    {
        ManagerSingleton<QuestManager>.I().wildlandsBoxCell.SetItemAndQuantity(cell.template, 1);
        cell.ConsumeOne();
        Refresh();
    }

    /// <summary>
    /// The hiding ooblet only gets an error tip. Any other ooblet is spawned at the player and must
    /// join the entourage; if it can't, the spawned object is destroyed, its world link is cleared
    /// and the panel stays open, and otherwise the panel closes.
    /// </summary>
    void RetrieveOoblet(OobletStats oobletStats)
    {
        if (earning) return;
        if (oobletStats == ManagerSingleton<OobletManager>.I().hidingWildlandsOoblet)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(oobletStats.NickName + " is still hiding, find them first!");
            return;
        }


        var oob = oobletStats.oobletType.SpawnOoblet(oobletStats, Player.instance.transform.position, Quaternion.identity);
        var joined = UI_HomebuddyDialog.JoinEntourage(oobletStats);
        if (!joined)
        {
            oobletStats.oobletInWorld = null;
            Destroy(oob);
            return;
        }
        CloseUI();
    }


    /// <summary>
    /// Starts the interactor's choose routine as a coroutine on that interactor; nothing happens
    /// when the scene has none.
    /// </summary>
    public void Button_AddAnOoblet()
    {
        if (earning) return;
        var dip = FindObjectOfType<OobletDepositInteractor>();
        if (dip != null) dip.StartCoroutine(dip.ChooseOobletRoutine_UI());
    }

    /// <summary>
    /// Animates byAmt points into the meter. StartCoroutine runs the body up to the first yield at
    /// once, so the start level and points are read before a following BeDone call can change them.
    /// Each frame adds unscaledDeltaTime * speeeed, and reaching the level's target restarts the
    /// count at 0 for the next level. Example: speeeed 50 with 0.02 s frames adds 1 per frame, so
    /// 25 points take 26 frames, because the loop ends only once the remainder drops below zero.
    /// </summary>
    IEnumerator MeterInc(int byAmt)
    {
        earning = true;
        var oneLevelSize = WildlandsSystemLibrary.Get().pointsPerLevel;
        int level = ManagerSingleton<WorldManager>.I().wildlandsLevel;
        float curPoints = ManagerSingleton<WorldManager>.I().wildlandsPoints;

        float remainingPoints = byAmt;
        pointsMeter.sound = true;
        while (remainingPoints>=0)
        {
            int targetPoints = WildlandsSystemLibrary.Get().PointsTarget(level);

            // Unscaled time keeps the animation moving even when timeScale is 0.
            float increment = Time.unscaledDeltaTime * speeeed;
            curPoints += increment;
            remainingPoints -= increment;
            if (curPoints >= targetPoints)
            {
                // Any overshoot past the target is dropped from the display.
                curPoints = 0;
                level++;
            }

            RenderMeter(curPoints, targetPoints, level, false);
            
            yield return null;
        }
        // Once the animation ends, the meter is redrawn from the stored WorldManager values, and a
        // pending level-up flag opens the level-up panel.
        pointsMeter.sound = false;
        Refresh();
        RenderMeter(ManagerSingleton<WorldManager>.I().wildlandsPoints, WildlandsSystemLibrary.Get().PointsTarget(ManagerSingleton<WorldManager>.I().wildlandsLevel), ManagerSingleton<WorldManager>.I().wildlandsLevel,false);

        if(WildlandsChallenge.levelUpHappened) RenderReward();
        earning = false;
    }

    /// <summary>
    /// Shows the zero-based lvl as "Level lvl+1" and the next level as lvl+2; for example, lvl 0
    /// gives "Level 1" and "Level 2". At lvl 9 the next level is 11, so the meter counts as maxed:
    /// the next label is blanked, and with hideIfNoMoreLevels the whole meter section is hidden.
    /// </summary>
    void RenderMeter(float curPoints, int targetPoints, int lvl, bool hard ,bool hideIfNoMoreLevels = false)
    {
        int current = lvl + 1;
        var next = lvl + 2;
        bool maxed = false;
        if (next >= 11)
        {
            maxed = true;
        }
        // The reward preview is drawn before the maxed check, so it updates even when the meter is
        // hidden.
        RenderReward(next, WildlandsChallenge.Get(false));
        if (hideIfNoMoreLevels && maxed)
        {
            meterSection.SetActive(false);
            return;
        }
        meterSection.SetActive(true);
        if (hard) pointsMeter.HardSet(curPoints, targetPoints);
        else pointsMeter.SetValues(curPoints, targetPoints);
        curLevel.text = "Level n".Replace("n", current.ToString());
        nextLevel.text = maxed ? "" : "Level n".Replace("n", next.ToString());
        // Points are floored; for example, 12.7 of 50 shows "12/50".
        points.text = Mathf.FloorToInt(curPoints).ToString() + "/" + targetPoints;
    }

    /// <summary>
    /// Picks the preview for a player-facing level. Levels 3 to 5 and 7 to 9 come from the
    /// library's rewards array, and 2, 6 and 10 name an area with the traffic cone sprite. Any
    /// other level shows the challenge's custom reward, or nothing when it has none.
    /// </summary>
    void RenderReward(int level, WildlandsChallenge chall)
    {
        try
        {
            RectTransform rt = rewardSection.transform as RectTransform;
            // The section is put back at its default height on each call; only a custom challenge
            // reward moves it to the other position.
            rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -407.893f);


            string itemText = "";
            rewardSprite.transform.localScale = Vector3.one;
            switch (level)
            {
                case 3:
                case 4:
                case 5:
                case 7:
                case 8:
                case 9:
                    itemText = (WildlandsSystemLibrary.Get().rewards[level].DisplayName());
                    WildlandsSystemLibrary.Get().rewards[level].DrawSprite(rewardSprite);
                    break;
                case 2:
                    itemText = "Spicyspear Scrub";
                    rewardSprite.sprite = GraphicsLibrary.Get().trafficCone;
                    break;
                case 6:
                    itemText = "Droneydrip Pond";
                    rewardSprite.sprite = GraphicsLibrary.Get().trafficCone;
                    break;
                case 10:
                    itemText = "Nurnycrop Crag";
                    rewardSprite.sprite = GraphicsLibrary.Get().trafficCone;
                    break;

                default:
                    if (chall == null  || chall.customReward == null || chall.customReward.item == null)
                    {
                        itemText = ("");
                        rewardSprite.sprite = null;
                    }
                    else
                    {
                        itemText = (chall.customReward.Description_Item());
                        chall.customReward.DrawSprite(rewardSprite);

                        rt.anchoredPosition = new UnityEngine.Vector2(rt.anchoredPosition.x, -169.68f);
                    }
                    break;
            }

            // Empty text hides the whole reward section.
            rewardSection.SetActive(itemText != "");
            
            rewardName1.SetText(itemText);
            rewardName2.text = itemText;


        }
        catch (System.Exception e)
        {
            // chall may be null on this path; the message then names no challenge type.
            DebugGUI.OobletsException("Challenge exception : " + chall?.wildlandsChallengeType.ToString() + " \n " + e.Message, e);
        }


    }

    /// <summary>
    /// Reloads c, refills the deposit slot and switches between the challenge view and the
    /// no-challenge view, where a done challenge counts as none. An active challenge is marked seen
    /// on each refresh.
    /// </summary>
    public void Refresh()
    {
        c = WildlandsChallenge.Get(false);
        deposit_lbh.FillList(1);
        bool noChallenge = c == null || c.done;
        if (!noChallenge)
        {
            c.seen = true;
        }
        RefreshEndsSoon(noChallenge, c);
        challengeContainer.SetActive(!noChallenge);
        noChallengeContainer.SetActive(noChallenge);
        cancelChallengeBtn.transform.parent.gameObject.SetActive(!noChallenge);
        doneChallengeBtn.transform.parent.gameObject.SetActive(!noChallenge);
        if (!noChallenge)
        {
            DrawChallenge();
        }

        var level = ManagerSingleton<WorldManager>.I().wildlandsLevel;
        var needed = WildlandsSystemLibrary.Get().PointsTarget(level);
        var current = ManagerSingleton<WorldManager>.I().wildlandsPoints;
    }

    // Language Support
    public static void LocalizeStrings()
    {
        // Strings made with QuickObj share this table name; the others are created under explicit
        // UI_Wildlands/ keys.
        string tableName = "UI_Wildlands";

        atLeastOneErr = TextObject.QuickObj("You need to keep at least one ooblet!", tableName);
        areYouSure = TextObject.QuickObj("Are you sure you want to send {0} to the Wildlands?", tableName);
        oobReturned = TextObject.QuickObj("{0} returned to the Wildlands", tableName);
        rehomeTooltip = TextObject.QuickObj("rehome this ooblet", tableName);
        newChallengeWillBegin = TextObject.QuickObj("A new challenge will begin tomorrow", tableName);
        challengeWillEnd = TextObject.QuickObj("This challenge will end in {0} days", tableName);
        endsTonight = TextObject.QuickObj("This challenge will end tonight",tableName);

        daySingular = TextObject.Create("UI_Wildlands/daySingular", "day", "");
        dayPlural = TextObject.Create("UI_Wildlands/dayPlural", "days", "");
        minuteSingular = TextObject.Create("UI_Wildlands/minuteSingular", "minute", "");
        minutePlural = TextObject.Create("UI_Wildlands/minutePlural", "minutes", "");
        secondSingular = TextObject.Create("UI_Wildlands/secondSingular", "second", "");
        secondPlural = TextObject.Create("UI_Wildlands/secondPlural", "seconds", "");
        levelX = TextObject.Create("UI_Wildlands/levelX", "Level {0}");
        levelUp = TextObject.Create("UI_Wildlands/levelUp", "Wildlands Level Up!");
        seaDanglingAvailable = TextObject.QuickObj("The Wildlands sea-dangling area is now accessible!", tableName);
        nurnyAreaAvailable = TextObject.QuickObj("The Wildlands nurny mine is now accessible!", tableName);
        spicySpearsAvailable = TextObject.QuickObj("A rare item can now be found in the Wildlands!", tableName); 
        submitConf = TextObject.Create("UI_Wildlands/submitConf", "Submit the {0}?\nYou won't be able to get it back!");
        cancelConf = TextObject.Create("UI_Wildlands/cancelConf", "Are you sure you want to cancel this challenge?");
    }

    /// <summary>
    /// With no challenge, the begins-soon banner shows a fixed line. Otherwise the ends-soon banner
    /// shows the days left, which is endsOnDay minus the overnight sleep counter.
    /// </summary>
    void RefreshEndsSoon(bool noChallenge, WildlandsChallenge challenge)
    {
        endsSoon.SetActive(!noChallenge);
        beginsSoon.SetActive(noChallenge);
        if(noChallenge)
        {
            var nowDate = OobletsTime.Now(false);
            DrawTime(beginsSoon, newChallengeWillBegin);
        }
        else
        {
            
            DrawTime2(endsSoon, challenge.endsOnDay - ServiceSingleton<GameManager>.I().overnightSleepCounter);

        }


    }
    /// <summary>
    /// A t of 1 or less reads as ending tonight. For example, endsOnDay 12 with 10 nights slept
    /// gives 2 and "end in 2 days", and with 11 nights slept it gives 1 and "end tonight". The
    /// bounce is turned off here and turned on in DrawTime.
    /// </summary>
    void DrawTime2(GameObject timeRender, int t)
    {
        bool ends_today = t <= 1;
        var notif = timeRender.GetComponentInChildren<BounceNotification>();
        if (notif != null) notif.enabled = false;

        ContainedText txt = timeRender.GetComponentInChildren<ContainedText>();
        Debug.Log(t);
        if(ends_today)
        {
            txt.SetText(endsTonight.ToString());
            return;
        }
        string daysString = t.ToString();
        txt.SetText(challengeWillEnd.ToString(daysString));
    }

    void DrawTime(GameObject timeRender, TextObject text)
    {
        var notif = timeRender.GetComponentInChildren<BounceNotification>();
        if (notif != null) notif.enabled = true;

        ContainedText txt = timeRender.GetComponentInChildren<ContainedText>();
        txt.SetText(text.ToString());
    }

    public override void OnPanelIsClosing()
    {
        OobletDepositInteractor.TryRefreshBounce();
    }

    /// <summary>
    /// Clears the level-up flag first so it fires once, then opens the generic modal and the
    /// level-up panel showing the stored level plus one. GiveReward hands out the reward when that
    /// panel closes.
    /// </summary>
    void RenderReward()
    {
        WildlandsChallenge.levelUpHappened = false;
        ManagerSingleton<UIManager>.I().GetPanel<UI_GenericModal>(null, 2);
        string message = levelX.ToString((ManagerSingleton<WorldManager>.I().wildlandsLevel + 1).ToString());
        ManagerSingleton<UIManager>.I().GetPanel<UI_PlayerLevelUp>().Init_Generic(levelUp.ToString(), message);

        UI_PlayerLevelUp.instance.onClose = GiveReward;
    }

    /// <summary>
    /// The reward index is the player-facing level, which is the stored level plus one. A level
    /// outside the rewards array takes the fallback reward, and a reward of the nullReward type
    /// gives nothing.
    /// </summary>
    void GiveReward()
    {
        int lvl = ManagerSingleton<WorldManager>.I().wildlandsLevel + 1;
        Reward r = null;
        if (HelperMonkey.OutOfRange(lvl, WildlandsSystemLibrary.Get().rewards.Length))
        {
            r = WildlandsSystemLibrary.Get().fallbackReward;
        }
        else
        {
            r = WildlandsSystemLibrary.Get().rewards[lvl];
        }

        if (r != null && r.rewardType == Reward.RewardType.nullReward) r = null;

        if(r!=null) ManagerSingleton<UIManager>.I().GetPanel<UI_JunkGet_Simple>().Go(new Reward[] { r }, NPCName.nobody, false,true);

        // The checks are chained with else, so each level-up shows at most one unlock alert, even
        // if two unlock levels are equal.
        if(lvl == WildlandsSystemLibrary.Get().fishingAreaUnlockLevel)
        {
            UI_QueuedAlert.NewAlert_B(seaDanglingAvailable.ToString());
        }
        else if (lvl == WildlandsSystemLibrary.Get().nurnyAreaUnlockLevel)
        {
            UI_QueuedAlert.NewAlert_B(nurnyAreaAvailable.ToString());
        }
        else if (lvl == WildlandsSystemLibrary.Get().spicyAreaUnlockLevel)
        {
            UI_QueuedAlert.NewAlert_B(spicySpearsAvailable.ToString());
        }
    }

    /// <summary>
    /// Done and cancel are never enabled together: done only when ReadyToBeDone is true and cancel
    /// only when it is false, matching the guards in DoneBtn and CancelBtn.
    /// </summary>
    void DrawChallenge()
    {
        var headstr = c.Header();
        var det = c.Details();

        challengeHeader.SetText(headstr);
        challengeDetails.SetText(det);

        bool check = c.ReadyToBeDone();
        if(check)
        {
            doneChallengeBtn.UnDisable();
            cancelChallengeBtn.Disable();
            
        }
        else
        {
            doneChallengeBtn.Disable();
            cancelChallengeBtn.UnDisable();
        }

        ready.SetActive(check);
        checkbox.SetActive(check);
    }

    /// <summary>
    /// Cancel input closes the panel only when it is the top modal and is neither animating open or
    /// closed nor filling the meter.
    /// </summary>
    private void Update()
    {
        if (earning) return;
        if (closing||opening) return;

        InputController.GetInputObjects(out InputController input, out Rewired.Player player);
        if (input.CancelBtn(player) && ManagerSingleton<UIManager>.I().highestModal == this)
        {
            CloseUI();
        }
    }

    /// <summary>
    /// The camera and game state are reset before the close begins.
    /// </summary>
    void CloseUI()
    {
        CameraLerp.InstantDefault();
        ServiceSingleton<GameManager>.I().GoToNormalState();
        BeginClose();
    }

    public void DoneBtn()
    {        
        // Does nothing with no challenge, a challenge that isn't ready, or a panel that is still
        // animating.
        if (closing||opening||c == null||!c.ReadyToBeDone()) return;

        // For a find challenge with a deposit interactor present, the first guest ooblet owned by
        // "wildlands" goes to the interactor's scan routine, and the method returns without
        // calling BeDone or Refresh here.
        if(ManagerSingleton<QuestManager>.I().wildlandsC.wildlandsChallengeType == WildlandsChallenge.WildlandsChallengeType.findOoblet)
        {
            var oob = ManagerSingleton<OobletManager>.I().RemoveFirstGuestOobletByOwner("wildlands");
            var dip = FindObjectOfType<OobletDepositInteractor>();
            if (dip != null)
            {
                dip.StartCoroutine(dip.Scan_Routine(oob.GetComponent<FollowBaby>(), ManagerSingleton<OobletManager>.I().hidingWildlandsOoblet,true));
                return;
            }
        }

        // A fallback challenge never animates the meter and hides the reward. A give-seed fallback
        // waits on a confirmation that runs FinishQuestFallback, and other types fall through to
        // BeDone.
        if (ManagerSingleton<QuestManager>.I().wildlandsC.fallbackChallenge)
        {
            rewardSection.SetActive(false);
            if(ManagerSingleton<QuestManager>.I().wildlandsC.wildlandsChallengeType == WildlandsChallenge.WildlandsChallengeType.giveSeed)
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(submitConf.ToString(ManagerSingleton<QuestManager>.I().wildlandsBoxCell.template.dispName).ToString());
                UI_ConfirmationDialog.instance.action += FinishQuestFallback; 
                return;
            }
            
        }
        else
        {
            // A normal give-seed challenge asks for confirmation first, naming the item in the
            // box, and FinishQuest then runs the meter and BeDone. Other types add 25 points right
            // away.
            if (ManagerSingleton<QuestManager>.I().wildlandsC.wildlandsChallengeType == WildlandsChallenge.WildlandsChallengeType.giveSeed)
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(submitConf.ToString(ManagerSingleton<QuestManager>.I().wildlandsBoxCell.template.dispName).ToString());
                UI_ConfirmationDialog.instance.action += FinishQuest;                
                return;
            }
            StartCoroutine(MeterInc(25));
        }
        c.BeDone();
        Refresh();
    }

    /// <summary>
    /// Confirmation callback for a normal give-seed challenge; it repeats the closing steps of
    /// DoneBtn.
    /// </summary>
    public void FinishQuest()
    {
        StartCoroutine(MeterInc(25));
        c.BeDone();
        Refresh();
    }
    /// <summary>
    /// Confirmation callback for a fallback give-seed challenge; it completes the challenge with no
    /// points.
    /// </summary>
    public void FinishQuestFallback()
    {
        c.BeDone();
        Refresh();
    }

    /// <summary>
    /// Only a challenge that isn't ready can be cancelled, and only after the confirmation, which
    /// calls RemoveChallenge.
    /// </summary>
    public void CancelBtn()
    {
        if (closing||opening||c == null || c.ReadyToBeDone()) return;
    
        ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(cancelConf.ToString());
        UI_ConfirmationDialog.instance.action += RemoveChallenge;
        
        
    }
    public void RemoveChallenge()
    {
        // The broadcast reads the spawn spot before the challenge is cleared, so it must come
        // first. After the challenge and the hiding ooblet are cleared, the list is redrawn with
        // nothing greyed out.
        ManagerSingleton<QuestManager>.I().BroadcastString("remove_" + ManagerSingleton<QuestManager>.I().wildlandsC.findOobSpawnSpot);

        ManagerSingleton<QuestManager>.I().wildlandsC = null;
        ManagerSingleton<OobletManager>.I().hidingWildlandsOoblet = null;
        Refresh();

        List<OobletStats> os = new List<OobletStats>(ManagerSingleton<OobletManager>.I().depositedOobletsInWildlands);
        oobletList.GreyOutOoblets(null);
        oobletList.Refresh(os);
    }

    /// <summary>
    /// Init calls this when the panel opens with questFinished. It completes c without a
    /// confirmation, zeroing targetAmount first, and splits fallback and normal challenges the same
    /// way DoneBtn does.
    /// </summary>
    void FinishQuestOnOpen()
    {
        checkbox.SetActive(true);
        c.targetAmount = 0;
        if (ManagerSingleton<QuestManager>.I().wildlandsC.fallbackChallenge)
        {
            rewardSection.SetActive(false);
        }
        else
        {
            StartCoroutine(MeterInc(25));
        }
        c.BeDone();
        Refresh();
    }

    /// <summary>
    /// Does nothing when no instance has been recorded or the panel is already closing.
    /// </summary>
    public static void CloseIfNotClosed()
    {
        if (instance != null && !instance.closing)
        {
            instance.BeginClose();
        }
    }
}
