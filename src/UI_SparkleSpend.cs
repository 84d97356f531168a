/*
 * Shows a shop where the player spends sparkle points, shown under the zowie item's name, on
 * rewards from WishiesStore. Init switches to the panel's music, draws the balance and XP,
 * attaches the list callbacks and calls Refresh. Refresh filters the store into the rewards array,
 * and every list index passed to the callbacks points into that array. Selecting a row opens a
 * floating description. Submitting a row runs checks and opens a confirmation dialog whose action,
 * DoBuyReward, records the purchase, grants the reward, spends the cost and refreshes. Update
 * hides item meshes while dialogs cover them or while they are scrolled out of view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using Badges;
using TMPro;


public class UI_SparkleSpend : UI_Panel, IRecordInstance
{
    public static UI_SparkleSpend instance;

    /// <summary>
    /// List whose render, select, deselect and submit callbacks are wired to this panel in Init.
    /// </summary>
    public ListBehaviourHandler rewardlbh;
    /// <summary>
    /// Filtered and sorted rows built by Refresh. The list callbacks index into this array, so it
    /// has to change together with the FillList count.
    /// </summary>
    public BadgeLibrary.FlatReward_Sparkles[] rewards;
    public SimpleScroller2 scroller;

    public Color lockedColor;
    public Color affordColor;
    public Color cantAffordColor;

    /// <summary>
    /// Each pairing gives the button colour as A and the item name text colour as B, which is how
    /// ColorBtn uses them.
    /// </summary>
    public NumberLibrary.ColourPairing recipe;
    public NumberLibrary.ColourPairing blueprint;
    public NumberLibrary.ColourPairing unlock;
    public NumberLibrary.ColourPairing locked;
    public NumberLibrary.ColourPairing item;

    /// <summary>
    /// Music that was playing when Init ran, switched back to when the panel closes or is
    /// destroyed.
    /// </summary>
    private MusicTag oldMusic;
    public MusicTag music;

    public static TextObject spendConf;
    public static TextObject dontHaveEnough;
    public static TextObject isntAvailable;
    public static TextObject moreAvail;
    public static TextObject buyTooltip;

    public static TextObject blueprintSuffix;
    public static TextObject recipeSuffix;

    public UI_LinearMeter meter;
    public TMP_Text xpText_total;
    public TMP_Text levelText;

    /// <summary>
    /// Reward chosen in SubmitReward. It is kept so that DoBuyReward, which runs later from the
    /// confirmation dialog, knows what to buy.
    /// </summary>
    private BadgeLibrary.FlatReward_Sparkles selectedRew;

    public void RecordInstance()
    {
        instance = this;
    }

    /// <summary>
    /// Builds the shared text objects. The placeholders in spendConf are cost, currency name and
    /// reward description, in the order SubmitReward passes them.
    /// </summary>
    public static void LocalizeStrings()
    {
        string path = "UI_SparkleSpend";

        UI_SparkleSpend.spendConf = TextObject.QuickObj("Spend {0} {1} on {2}?", path, 20);
        UI_SparkleSpend.dontHaveEnough = TextObject.QuickObj("You don't have enough {0}!", path, 20);
        UI_SparkleSpend.isntAvailable = TextObject.QuickObj("This isn't available yet!", path, 20);

        // {0} receives the level markup built in DrawLocked.
        moreAvail = TextObject.QuickObj("more available at level {0}", path, 20);
        buyTooltip = TextObject.Create(path+"/buyTooltip", "buy");

        blueprintSuffix = TextObject.Create("UI_SparkleSpend/blueprintSuffix", "{0} blueprint");
        recipeSuffix = TextObject.Create("UI_SparkleSpend/recipeSuffix", "{0} recipe");
    }

    public void Init()
    {
        // The current track is saved before switching so that OnPanelIsClosing and
        // OnPanelIsDestroyed can switch back to it.
        oldMusic = ManagerSingleton<MusicManager>.I().currentMusic;
        ManagerSingleton<MusicManager>.I().TransitionToThisMusic(music, fadeSpeed1, fadeSpeed2);

        zowiesIcon.Render(ItemLibrary.Get().zowie.GetUIMesh(true), GraphicsLibrary.Get().biggerSwatch);

        RenderXP();

        // The callbacks are attached before Refresh so they are in place when the list is filled.
        rewardlbh.renderDelegate += DrawReward;
        rewardlbh.selectDelegate += SelectReward;
        rewardlbh.deselectDelegate += DeselectReward;
        rewardlbh.submitDelegate += SubmitReward;
        Refresh();
    }

    void DeselectReward(int index, Transform root)
    {
        UI_FloatingItemDescriber.CloseIfInstanced();
    }

    /// <summary>
    /// Shows a floating description for the highlighted row. The placeholder row shows nothing. An
    /// item reward shows the item with the reward's tag. A non-item reward shows its custom
    /// description, or closes the describer when that description is null or empty.
    /// </summary>
    void SelectReward(int index, Transform root)
    {
        BadgeLibrary.FlatReward_Sparkles flatrew = rewards[index];

        if (flatrew.id == "moreAvailable") return;

        CollectableItem theItem = flatrew.Item();

        if (theItem == null)
        {
            string desc = flatrew.description;

            if (String.IsNullOrEmpty(desc))
            {
                UI_FloatingItemDescriber.CloseIfInstanced();
                return;
            }

            // The describer is positioned on the row's button transform so it appears beside the
            // selected entry.
            ManagerSingleton<UIManager>.I().GetPanel<UI_FloatingItemDescriber>().Position(root.GetComponentInChildren<AltButtonJuice2>().transform).Mode_None().CustomDescription(desc,flatrew.reward.customUnlock_title_obj, flatrew.Tag());
            return;
        }

        ManagerSingleton<UIManager>.I().GetPanel<UI_FloatingItemDescriber>().Position(root.GetComponentInChildren<AltButtonJuice2>().transform).Mode_None().DescribeThis(theItem);
        UI_FloatingItemDescriber.instance.describer.RenderTag(flatrew.Tag());
    }

    private void RenderXP()
    {
        UI_Inventory.RenderXP(meter, xpText_total, levelText);
    }

    /// <summary>
    /// Redraws one row. The placeholder row with id moreAvailable gets the locked colour and the
    /// locked label, with no names or cost. Real rows are coloured by reward type, get their icon
    /// and name, and show a cost badge.
    /// </summary>
    public void DrawReward(int index, Transform root)
    {
        root.GetComponentInChildren<ToolTippableUI>().aButton = buyTooltip.ToString();

        Transform unlockRoot = root.Find("btn/unlock_sprite");
        Transform lockedRoot = root.Find("btn/locked");
        Transform itemTypeRoot = root.Find("btn/item");

        // Both sub-roots start hidden, so only DrawItem or DrawLocked turns one back on for this
        // row.
        lockedRoot.gameObject.SetActive(false);
        itemTypeRoot.gameObject.SetActive(false);

        bool doesExist = rewards[index].id != "moreAvailable";

        RenderUIMesh renderUIMesh = root.GetComponentInChildren<RenderUIMesh>(true);
        // Only read in the recipe case. For the placeholder row it stays null.
        CraftingRecipe rec = !doesExist ? null : rewards[index].reward.item as CraftingRecipe;


        root.Find("btn/itemName1").gameObject.SetActive(doesExist);
        root.Find("btn/itemName2").gameObject.SetActive(doesExist);

        string name = GetDesc(rewards[index]);
        int cost;
        bool canAfford;

        if (doesExist)
        {
            switch (rewards[index].reward.rewardType)
            {
                case Reward.RewardType.item:
                    ColorBtn(item.A, root, item.B);
                    DrawItem(rewards[index].reward, itemTypeRoot, renderUIMesh);
                    break;
                case Reward.RewardType.recipe:
                    // Blueprints and plain recipes differ only in colour pairing; both draw the
                    // recipe's output item.
                    if (rec.isBlueprint)
                    {
                        ColorBtn(blueprint.A, root, blueprint.B);
                        DrawRecipe(rewards[index].reward, renderUIMesh);
                    }
                    else
                    {
                        ColorBtn(recipe.A, root, recipe.B);
                        DrawRecipe(rewards[index].reward, renderUIMesh);
                    }
                    break;
                case Reward.RewardType.customUnlock:
                    ColorBtn(unlock.A, root, unlock.B);
                    DrawUnlock(rewards[index], renderUIMesh);
                    break;
            }

            UI_Panel.SetText("itemName1", root, name);
            UI_Panel.SetText("itemName2", root, name);
        }
        else
        {
            ColorBtn(lockedColor, root, Color.black);
            DrawLocked(rewards[index].reward, lockedRoot, rewards[index].lockedUntilLevel);
        }

        cost = rewards[index].cost;
        // For example, a cost of 25 with 30 sparkles gives true, so the badge uses affordColor and
        // shimmers. With a balance of 20 it gets cantAffordColor and no shimmer.
        canAfford = cost <= SparkleNum();

        Transform costRoot = root.Find("btn/cost");

        // The cost badge is hidden for the placeholder row.
        costRoot.gameObject.SetActive(doesExist);

        if (doesExist)
        {
            costRoot.GetComponent<Image>().color = canAfford ? affordColor : cantAffordColor;
            costRoot.GetComponentInChildren<ButtonShimmer>().go = canAfford;
            costRoot.gameObject.GetComponentInChildren<TMP_Text>().text = cost + " " + ItemLibrary.Get().zowie.DisplayName();
        }
    }

    /// <summary>
    /// Builds the row's display name. Items use the item name, and recipes put the output item's
    /// name into the blueprint or recipe suffix text. Custom unlocks use their title. A missing
    /// reward or any other reward type yields "err".
    /// </summary>
    string GetDesc(BadgeLibrary.FlatReward_Sparkles flatReward_Sparkles)
    {
        if (flatReward_Sparkles.reward == null) return "err";

        switch (flatReward_Sparkles.reward.rewardType)
        {
            case Reward.RewardType.item:
                return flatReward_Sparkles.reward.item.DisplayName(false);
            case Reward.RewardType.recipe:
                CraftingRecipe c = flatReward_Sparkles.reward.item as CraftingRecipe;
                string name = c.outItem.itm.DisplayName(false);
                return (c.isBlueprint ? blueprintSuffix : recipeSuffix).ToString(name);
            case Reward.RewardType.customUnlock:
                return flatReward_Sparkles.reward.customUnlock_title_obj;
        }
        return "err";
    }

    void DrawLocked(Reward reward, Transform lockedRoot, int level)
    {
        lockedRoot.gameObject.SetActive(true);
        // The label shows the player's current level plus one, for example level 8 for a player at
        // level 7, wrapped in markup that enlarges, lowers and colours the number.
        string numberThingy = "<voffset=-4><size=200%><color=#FD372F>" + (ManagerSingleton<InventoryManager>.I().PlayerLevel + 1) + "</color></size></voffset>";
        UI_Panel.SetText("text", lockedRoot, moreAvail.ToString(numberThingy));
    }

    /// <summary>
    /// Custom unlocks render only when the reward supplies an override mesh; otherwise this method
    /// draws nothing.
    /// </summary>
    void DrawUnlock(BadgeLibrary.FlatReward_Sparkles reward, RenderUIMesh msh)
    {
        if (reward.overrideMesh == null) return;
        msh.sizeMultiplier = reward.overrideMesh_sizeMultiplier;
        msh.Render(GraphicsLibrary.GetCentered(reward.overrideMesh), GraphicsLibrary.Get().biggerSwatch, null);
    }

    /// <summary>
    /// Gives all four button states the same colour so the row keeps its type colour when
    /// highlighted, pressed or disabled. It then tints the first name text; rows without itemName1
    /// keep their text colour.
    /// </summary>
    void ColorBtn(Color color, Transform root, Color colorb)
    {
        Button btn = root.GetComponentInChildren<Button>();
        ColorBlock col = btn.colors;
        col.normalColor = color;
        col.highlightedColor = color;
        col.pressedColor = color;
        col.disabledColor = color;
        btn.colors = col;
        Transform name1 = root.Find("btn/itemName1");
        if (name1 == null) return;
        name1.GetComponent<TMP_Text>().color = colorb;
    }

    void DrawRecipe(Reward rew, RenderUIMesh msh)
    {
        CraftingRecipe rec = rew.item as CraftingRecipe;

        // Size and mesh come from the recipe's output item, so a recipe row looks like the thing
        // it makes.
        msh.sizeMultiplier = rec.outItem.itm.GetSparkleSpendMultiplier();

        msh.Render(rec.outItem.itm.GetUIMesh(true), GraphicsLibrary.Get().biggerSwatch);
    }

    void DrawItem(Reward rew, Transform itemTypeRoot, RenderUIMesh msh)
    {
        OobletsItem item = rew.item;

        itemTypeRoot.gameObject.SetActive(true);

        msh.sizeMultiplier = item.GetSparkleSpendMultiplier();
        msh.Render(item.GetUIMesh(true), GraphicsLibrary.Get().biggerSwatch);

        // Shows the quantity, for example x3 for a reward of three.
        UI_Panel.SetText("amtTxt", itemTypeRoot, "x" + rew.quantity);
    }

    bool IsRecieved(string id)
    {
        // A null received list counts as nothing received.
        return ManagerSingleton<BadgeManager>.I().recievedSparkleRewards != null && ManagerSingleton<BadgeManager>.I().recievedSparkleRewards.Contains(id);
    }

    /// <summary>
    /// Runs three checks in order. An unmet prerequisite returns with no message. A level not yet
    /// reached shows the not-available tip. A cost above the balance shows the not-enough tip
    /// naming the currency. Passing all three opens a confirmation dialog with the reward name
    /// highlighted.
    /// </summary>
    public void SubmitReward(int index, Transform root)
    {
        selectedRew = rewards[index];

        bool unlocked = selectedRew.lockedBy_id == "" || IsRecieved(selectedRew.lockedBy_id);

        bool levelReached = rewards[index].LvlUnlocked();

        if (!unlocked) return;
        if (!levelReached) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(isntAvailable.ToString(), -1, false);
            return;
        }

        if (selectedRew.cost > SparkleNum())
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(dontHaveEnough.ToString(ItemLibrary.Get().zowie.DisplayName()), -1, false);
            return;
        }

        string desc = GetDesc(selectedRew);
        desc = GraphicsLibrary.Get().HighlightRichText_Yellow(desc);

        string msg = spendConf.ToString(new string[] { selectedRew.cost.ToString(), ItemLibrary.Get().zowie.DisplayName(false), desc });
        ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>(null, 1).Init(msg, 0, false);
        // The purchase happens in DoBuyReward when the dialog fires its action, using the
        // selectedRew saved above.
        UI_ConfirmationDialog.instance.action += DoBuyReward;
    }

    /// <summary>
    /// The id is recorded first, so the Refresh at the end filters a non-repeat reward out of the
    /// list. Custom unlocks are applied directly; every other type is shown through the junk-get
    /// panel. The cost is spent after the reward is delivered.
    /// </summary>
    void DoBuyReward()
    {
        if (ManagerSingleton<BadgeManager>.I().recievedSparkleRewards == null)
        {
            ManagerSingleton<BadgeManager>.I().recievedSparkleRewards = new List<string>();
        }

        ManagerSingleton<BadgeManager>.I().recievedSparkleRewards.Add(selectedRew.id);

        if (selectedRew.reward.rewardType != Reward.RewardType.customUnlock)
            ManagerSingleton<UIManager>.I().GetPanel<UI_JunkGet_Simple>().Go(new Reward[] { selectedRew.reward });
        else UI_JunkGet_Simple.UnlockCustomUnlock(selectedRew.reward.customUnlockType, selectedRew.reward.customUnlock_desc_obj);

        ManagerSingleton<InventoryManager>.I().sparklePoints.ConsumeAmt(selectedRew.cost);

        Refresh();
    }

    /// <summary>
    /// Missing sparkle points count as a balance of zero, so any positive cost is unaffordable.
    /// </summary>
    int SparkleNum()
    {
        return ManagerSingleton<InventoryManager>.I().sparklePoints != null ? ManagerSingleton<InventoryManager>.I().sparklePoints.amt : 0;
    }

    /// <summary>
    /// Rebuilds the list from the store. It redraws the balance text, resets the list, and passes
    /// FillList the length of the filtered array so row indices match rewards.
    /// </summary>
    void Refresh()
    {
        RenderZowies();
        rewardlbh.uiList.Reset();
        rewards = WishiesStore.Get().wishies;
        rewards = FilterOutEarnedOrHidden(rewards);
        rewardlbh.FillList(rewards == null ? 0 : rewards.Length);
    }

    public TMP_Text zowiesText;
    public RenderUIMesh zowiesIcon;
    public float fadeSpeed1;
    public float fadeSpeed2;

    void RenderZowies()
    {
        int sparklePoints = ManagerSingleton<InventoryManager>.I().sparklePoints == null ? 0 : ManagerSingleton<InventoryManager>.I().sparklePoints.amt;
        zowiesText.text = sparklePoints.ToString() + " " + ItemLibrary.Get().zowie.DisplayName();
    }

    /// <summary>
    /// Keeps rewards whose prerequisite id is empty or already received, and drops received rewards
    /// unless they repeat. Rewards above the player's level are held back. If any were held back,
    /// one placeholder row with id moreAvailable and level 10000 is appended, and then everything
    /// is sorted by lockedUntilLevel.
    /// </summary>
    BadgeLibrary.FlatReward_Sparkles[] FilterOutEarnedOrHidden(BadgeLibrary.FlatReward_Sparkles[] rewards)
    {
        List<BadgeLibrary.FlatReward_Sparkles> list = new List<BadgeLibrary.FlatReward_Sparkles>();
        bool moreLater = false;
        for (int i = 0; i < rewards.Length; i++)
        {
            bool prerequisiteMet = false;

            // Rewards behind an unreceived prerequisite are hidden completely and do not set
            // moreLater.
            if (rewards[i].lockedBy_id == "" || IsRecieved(rewards[i].lockedBy_id))
                prerequisiteMet = true; 

            if (prerequisiteMet) {

                if (IsRecieved(rewards[i].id) && !rewards[i].repeat) continue;

                if (!rewards[i].LvlUnlocked())
                {
                    moreLater = true;
                    continue;
                }

                list.Add(rewards[i]);
            }
        }

        if (moreLater)
        {
            list.Add(new BadgeLibrary.FlatReward_Sparkles());
            list[list.Count - 1].id = "moreAvailable";
            // A level of 10000 sorts the placeholder after rows with lower levels, such as 2 and
            // 5.
            list[list.Count - 1].lockedUntilLevel = 10000;
        }

        // List.Sort is not stable, so rows with equal levels can change their relative order.
        list.Sort(delegate (BadgeLibrary.FlatReward_Sparkles x, BadgeLibrary.FlatReward_Sparkles y)
        {
            return x.lockedUntilLevel.CompareTo(y.lockedUntilLevel);
        });

        return list.ToArray();
    }

    /// <summary>
    /// Switches back to the previous music, closes any floating description, and calls End(0.2F) on
    /// every RenderUIMesh under the panel, including inactive ones.
    /// </summary>
    public override void OnPanelIsClosing()
    {
        base.OnPanelIsClosing();

        ManagerSingleton<MusicManager>.I().TransitionToThisMusic(oldMusic, fadeSpeed1, fadeSpeed2);

        UI_FloatingItemDescriber.CloseIfInstanced();

        foreach (RenderUIMesh item in GetComponentsInChildren<RenderUIMesh>(true))
            item.End(0.2F);
    }

    /// <summary>
    /// Repeats the music and describer cleanup for when the panel is destroyed, so the old track is
    /// restored on that path as well.
    /// </summary>
    public override void OnPanelIsDestroyed()
    {
        ManagerSingleton<MusicManager>.I().TransitionToThisMusic(oldMusic, fadeSpeed1, fadeSpeed2);
        UI_FloatingItemDescriber.CloseIfInstanced();
    }

    void Update()
    {
        // input
        {
            InputController inputCont;
            Rewired.Player player;

            InputController.GetInputObjects(out inputCont, out player);

            // The hot item up input redraws the list and balance.
            if (inputCont.HotItemUp(player))
            {
                Refresh();
            }

            // Cancel closes the panel only when no tutorial text is open and this panel is the top
            // modal; while another modal is above it, cancel does nothing here.
            if (inputCont.CancelBtn(player) && UI_TutorializedText.instance == null && ManagerSingleton<UIManager>.I().highestModal == this)
            {
                BeginClose();
            }
        }

        // Each frame, item meshes are shown or hidden. All are hidden while a confirmation dialog
        // or junk-get panel exists, and the balance icon is never changed. Meshes under an
        // inactive parent are left as they are. The rest are visible only inside the scroller's
        // bounds.
        RenderUIMesh[] msh = GetComponentsInChildren<RenderUIMesh>(true);

        for (int i = 0; i < msh.Length; i++)
        {
            bool set = true;

            if(UI_ConfirmationDialog.instance != null)
            {
                set = false;
            }

            if (UI_JunkGet_Simple.instance != null)
            {
                set = false;
            }

            if(msh[i] == zowiesIcon)
            {
                set = true;
            }

            if (set)
            {
                if (msh[i] == zowiesIcon) continue;
                if (!msh[i].transform.parent.gameObject.activeInHierarchy) continue;

                RectTransform r = msh[i].transform as RectTransform;
                // Any result other than -1 counts as outside and hides the mesh.
                if (scroller.IsOutsideBounds(r) != -1)
                {
                    set = false;
                }
            }

            msh[i].gameObject.SetActive(set);
        }
    }
}
