/*
 * Shows the shop upgrades that can be bought with upgrade points, and handles selecting,
 * describing and buying them. Init attaches the list handler's render, select, deselect and submit
 * delegates, then calls Refresh, which reloads the upgrade array from ShopUpgradeStore and refills
 * the list so that DrawReward draws each row. SubmitReward checks whether the upgrade is owned,
 * whether its prerequisite is met and whether the player has enough points. It then keeps the
 * entry in selectedReward and opens a confirmation dialog whose action runs DoBuyReward.
 * DoBuyReward records the id in BadgeManager's received list, unlocks the reward, deducts the
 * points and refreshes, and that list is what IsRecieved reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using SoldeNix;
using Badges;
using Rewired;

public class UI_PlayerShopCatalog : UI_Panel, IRecordInstance {

    /// <summary>
    /// Set by RecordInstance, so it holds the last catalog that registered itself.
    /// </summary>
    public static UI_PlayerShopCatalog instance;

    public ListBehaviourHandler rewardlbh;

    public NumberLibrary.ColourPairing eventDayColors;
    public NumberLibrary.ColourPairing sellPriceColors;
    public NumberLibrary.ColourPairing ringupSpeedColors;
    public NumberLibrary.ColourPairing furnitureColors;

    /// <summary>
    /// Replaced from ShopUpgradeStore on every Refresh, and the list's row index is used directly
    /// as an index into this array.
    /// </summary>
    public ShopUpgradeStore.ShopUpgrade_Entry [] rewards;

    public ContainedText tokenText;

    public RenderUIMesh tokenIcon;

    public TutorialTextObject tto;

    /// <summary>
    /// Filled by LocalizedStrings during Init: buyConfirmation takes the cost as {0} and the title
    /// as {1}, and youNeedToError takes the prerequisite's title as {0}.
    /// </summary>
    private string unlockTooltip;
    private string notEnoughPointsError;
    private string buyConfirmation;
    private string notAvailableError;
    private string youNeedToError;

    /// <summary>
    /// Set by SubmitReward and read by DoBuyReward when the confirmation dialog fires, so it must
    /// still hold the confirmed entry at that point.
    /// </summary>
    ShopUpgradeStore.ShopUpgrade_Entry selectedReward;

    public void RecordInstance() {
        instance = this;
    }

    /// <summary>
    /// Looks the upgrade-point item up by a fixed UUID on every read, and it supplies the icon and
    /// the quantity-based name.
    /// </summary>
    public CollectableItem token {
        get {
            return FullItemLibrary.Get().GetItemByUUID("277719480df38c446bbece5b75254f1f");
        }
    }

    int ShopUpgradePoints() {
        return ManagerSingleton<PlayerShopManager>.I().upgradePoints;
    }

    /// <summary>
    /// Returns false while BadgeManager's list is still null, so nothing counts as received until
    /// DoBuyReward creates the list on the first purchase.
    /// </summary>
    bool IsRecieved(string id) {
        return ManagerSingleton<BadgeManager>.I().recievedShopUpgrades != null && ManagerSingleton<BadgeManager>.I().recievedShopUpgrades.Contains(id);
    }

    /// <summary>
    /// Any category other than EventDay, Furniture or RingupSpeed falls back to sellPriceColors.
    /// </summary>
    NumberLibrary.ColourPairing CategoryColor(ShopUpgradeStore.ShopUpgradeType category) {
        switch(category) {
            case ShopUpgradeStore.ShopUpgradeType.EventDay:
                return eventDayColors;
            case ShopUpgradeStore.ShopUpgradeType.Furniture:
                return furnitureColors;
            case ShopUpgradeStore.ShopUpgradeType.RingupSpeed:
                return ringupSpeedColors;
            default:
                return sellPriceColors;
        }
    }

    /// <summary>
    /// The delegates are added with +=, so each call to Init attaches the handlers again.
    /// </summary>
    public void Init() {
        LocalizedStrings();

        tokenIcon.Render(token.GetUIMesh(true), GraphicsLibrary.Get().biggerSwatch);

        // The flag is set right after showing, so the upgrade tutorial appears only the first
        // time.
        if(!ManagerSingleton<PlayerShopManager>.I().didUpgradeTut) {
            tto.ShowIfNotShowing();
            ManagerSingleton<PlayerShopManager>.I().didUpgradeTut = true;
        }


        rewardlbh.renderDelegate += DrawReward;

        rewardlbh.selectDelegate += SelectReward;

        rewardlbh.deselectDelegate += DeselectReward;

        rewardlbh.submitDelegate += SubmitReward;

        Refresh();
    }

    void LocalizedStrings() {
        unlockTooltip = "unlock";
        notEnoughPointsError = "You don't have enough upgrade points!";
        buyConfirmation = "Spend {0} upgrade points on [hl]{1}[/hl]?";
        notAvailableError = "This isn't available yet!";
        youNeedToError = "You need to unlock '[hl]{0}[/hl]' first!";
    }

    public void DrawReward(int index, Transform root) {
        var title = root.Find("btn/name").GetComponent<TMP_Text>();
        var name = root.Find("btn/name/name").GetComponent<TMP_Text>();

        bool recieved = IsRecieved(rewards[index].id);
        // An empty lockedBy_id means the upgrade has no prerequisite; otherwise it becomes
        // available only once that id is received.
        bool canBecomeReceived = rewards[index].lockedBy_id == "" || IsRecieved(rewards[index].lockedBy_id);

        // The unlock prompt appears only on rows that are both unowned and available; every other
        // row gets an empty tooltip action.
        root.GetComponentInChildren<ToolTippableUI>().aButton = !recieved && canBecomeReceived ? unlockTooltip : "";

        root.Find("btn/dim").gameObject.SetActive(!canBecomeReceived);
        root.Find("btn/dim_purchased").gameObject.SetActive(recieved);

        var bg = root.Find("btn").GetComponent<Image>();

        var cp = CategoryColor(rewards[index].category);

        // A colours the button background and B colours the title.
        bg.color = cp.A;
        title.color = cp.B;

        var text = rewards[index].reward.customUnlock_title_obj;
        title.text = text;
        name.text = text;

        var render = root.GetComponentInChildren<RenderUIMesh>(true);
        if(rewards[index].overrideMesh != null) {
            // Scales the override size down, so a multiplier of 2 renders at 1.2.
            render.sizeMultiplier = rewards[index].overrideMesh_sizeMultiplier * 0.6f;
            var mat = rewards[index].overrideMaterial != null ? rewards[index].overrideMaterial : GraphicsLibrary.Get().maskableUIMaterial;
            render.Render(GraphicsLibrary.GetCentered(rewards[index].overrideMesh), mat);
        }

        // Only unowned rows get cost text; owned rows hide the cost badge and show the purchased
        // marker instead.
        if(!recieved)
            root.Find("btn/costBg").GetComponent<ContainedText>().text = $"{rewards[index].pointCost}";

        root.Find("btn/costBg").gameObject.SetActive(!recieved);

        root.Find("btn/purchased").gameObject.SetActive(recieved);
    }

    void SelectReward(int index, Transform root) {
        var reward = rewards[index];
        var description = reward.description;
        // With no description, any open floating describer is closed instead of showing an empty
        // one.
        if(string.IsNullOrEmpty(description)) {
            UI_FloatingItemDescriber.CloseIfInstanced();
            return;
        }

        ManagerSingleton<UIManager>.I().GetPanel<UI_FloatingItemDescriber>().Position(root.GetComponentInChildren<AltButtonJuice2>().transform).Mode_None()
            .CustomDescription(description, reward.reward.customUnlock_title_obj, OverallTag.unlock);
    }

    void DeselectReward(int index, Transform root) {
        UI_FloatingItemDescriber.CloseIfInstanced();
    }

    public void SubmitReward(int index, Transform root) {
        // Stored before the checks, so even a rejected submission overwrites selectedReward.
        selectedReward = rewards[index];

        if(IsRecieved(rewards[index].id))
            return;

        if(!(selectedReward.lockedBy_id == "" || IsRecieved(selectedReward.lockedBy_id))) {
            var text = notAvailableError;
            // Searches the rewards for the prerequisite so it can be named in the message, and
            // falls back to notAvailableError if none matches.
            foreach(var upgrade in rewards) {
                if(upgrade.id == selectedReward.lockedBy_id) {
                    text = string.Format(youNeedToError, upgrade.reward.customUnlock_title_obj);
                    break;
                }
            }

            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(GraphicsLibrary.Highlight(text));
            return;
        }

        // A cost equal to the points passes: a cost of 3 with 3 points goes ahead, while a cost of
        // 4 with 3 points shows the error.
        if(selectedReward.pointCost > ShopUpgradePoints()) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(notEnoughPointsError);
            return;
        }

        var reward_title = selectedReward.reward.customUnlock_title_obj;
        var cost = selectedReward.pointCost.ToString();
        // Highlight is applied to the template before the cost and title are inserted.
        var content = string.Format(GraphicsLibrary.Highlight(buyConfirmation), cost, reward_title);
        ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>(null, 1).Init(content);
        // DoBuyReward is attached after the dialog is initialised and runs only if the dialog
        // invokes its action.
        UI_ConfirmationDialog.instance.action += DoBuyReward;
    }

    void DoBuyReward() {
        if(ManagerSingleton<BadgeManager>.I().recievedShopUpgrades == null)
            ManagerSingleton<BadgeManager>.I().recievedShopUpgrades = new List<string>();

        ManagerSingleton<BadgeManager>.I().recievedShopUpgrades.Add(selectedReward.id);

        UI_JunkGet_Simple.UnlockCustomUnlock(selectedReward.reward.customUnlockType, selectedReward.reward.customUnlock_desc_obj);

        // Points are deducted without another check, because the cost was already checked in
        // SubmitReward before the dialog opened.
        ManagerSingleton<PlayerShopManager>.I().upgradePoints -= selectedReward.pointCost;

        Refresh();
    }

    void Refresh() {
        rewardlbh.uiList.Reset();

        rewards = ShopUpgradeStore.Get().shopUpgrades;

        // A null upgrade array fills the list with zero rows.
        rewardlbh.FillList(rewards == null ? 0 : rewards.Length);

        var upgradePoints = ManagerSingleton<PlayerShopManager>.I().upgradePoints;
        // Writes the point count followed by the token's name for that quantity.
        tokenText.text = $"{upgradePoints} {token.QuantifiedName(upgradePoints)}";
        tokenText.SetText(tokenText.text);
    }

    public void Update() {
        // Cancel is only read while this panel is the highest modal.
        if(ManagerSingleton<UIManager>.I().highestModal != this)
            return;

        InputController input;
        Rewired.Player rewiredPlayer;

        InputController.GetInputObjects(out input, out rewiredPlayer);

        if(input.CancelBtn(rewiredPlayer)) {
            BeginClose();
        }
    }

    /// <summary>
    /// Closes the floating describer and ends the tutorial text, so neither stays open after the
    /// catalog closes.
    /// </summary>
    public override void OnPanelIsClosing() {
        UI_FloatingItemDescriber.CloseIfInstanced();
        tto.End();
    }
}
