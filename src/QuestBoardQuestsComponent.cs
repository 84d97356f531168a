/*
 * Lists the quest board's orders, or the Plennys Plus orders when isPlennysPlus is set, and lets
 * the player accept, complete, decline or cancel them. Init fills the board, hooks this
 * component's callbacks into the list handler and draws the rows. Each list callback sets
 * selectedOrder, and submit or cancel then opens a confirmation dialog. The dialog's confirm
 * callback acts on that shared selectedOrder and calls Refresh so the rows are redrawn from the
 * WorldManager list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QuestBoardQuestsComponent : MonoBehaviour
{
    /// <summary>
    /// Refers to one of WorldManager's two quest lists, picked by isPlennysPlus, and is fetched
    /// again on every Refresh.
    /// </summary>
    List<QuestBoardQuest> quests;

    public ListBehaviourHandler questsLbh;
    public TMP_Text maxNumberText;

    /// <summary>
    /// Picks the quest list, the accept limit and the row colouring, and is passed on to the
    /// QuestBoardQuest calls that take it.
    /// </summary>
    public bool isPlennysPlus = false;

    #region INIT
    public void Init()
    {
        // The board is filled before the list is read, so the first render already shows the new
        // orders.
        QuestBoardQuest.FillBoard(isPlennysPlus);
        if (!isPlennysPlus)
        {
            quests = ManagerSingleton<WorldManager>.I().questBoardQuests;
        }
        else
        {
            quests = ManagerSingleton<WorldManager>.I().plentysPlusQuests;
        }
        questsLbh.renderDelegate += RenderOrder;
        questsLbh.submitDelegate += SubmitOrder;
        questsLbh.selectDelegate += SelectOrder;
        // Right-click cancelling is hooked up only if the mouse is in use when Init runs; without
        // a mouse the callback is never added.
        if (ManagerSingleton<InputController>.I().UsingMouse())
        {
            questsLbh.rightClickDelegate += RightClickOrder;
        }
        Refresh();

        // The limit is drawn once here, so a tier change after Init shows up only when Init runs
        // again.
        string max = MaxQuestAmt().ToString();
        max = GraphicsLibrary.Get().HighlightRichText_Yellow(max);
        maxNumberText.text = UI_QuestBoardQuests.maxMessage.ToString(max);
    }
    #endregion
    #region QUEST INFO
    /// <summary>
    /// The limit grows linearly with the board tier: with a start number of 3, 1 per tier and tier
    /// 2, the result is 3 + 2 × 1 = 5.
    /// </summary>
    public int MaxQuestAmt()
    {
        QuestLibrary qLib = QuestLibrary.Get();

        if (!isPlennysPlus)
        {
            return qLib.plennysAcceptQuestStartNum + (ManagerSingleton<WorldManager>.I().questBoardTier * qLib.plennysAcceptQuestPerTier);
        }
        return qLib.plennysPlusAcceptQuestStartNum + (ManagerSingleton<WorldManager>.I().questBoardTier * qLib.plennysPlusAcceptQuestPerTier);
    }
    /// <summary>
    /// Shared between the list callbacks and the confirm handlers, and cleared after a completion,
    /// decline or cancel.
    /// </summary>
    QuestBoardQuest selectedOrder;
    #endregion

    #region LBH DELEGATE CALLBACKS
    public void SelectOrder(int index, Transform root)
    {
        // A negative index means no row is selected, so the previous selection is kept.
        if (index <= -1)
        {
            return;
        }
        selectedOrder = quests[index];
    }
    #endregion
    public void Refresh()
    {
        if (!isPlennysPlus)
        {
            quests = ManagerSingleton<WorldManager>.I().questBoardQuests;
        }
        else
        {
            quests = ManagerSingleton<WorldManager>.I().plentysPlusQuests;
        }
        // A null list leaves the rows as they were drawn last.
        if (quests != null)
        {
            questsLbh.FillList(quests.Count);
        }
    }
    public void RenderOrder(int index, Transform root)
    {
        // Only the first wanted item and amount are shown, so a row reads like "3 Apple" followed
        // by its icon.
        QuestBoardQuest quest = quests[index];

        UI_Panel.SetText("itmName", root, quest.wanted_amt[0] + " " + quest.wanted_itm[0].DisplayName());
        UI_Panel.SetText("value", root, quest.payment.ToString());
        UI_Panel.SetText("from", root, UI_QuestBoardQuests.fromWhomPrefix.ToString(quest.orderFrom));
        root.Find("btn/itm_bg/itmIcon").gameObject.GetComponent<Image>().sprite = quest.wanted_itm[0].Sprite;
        

        // Ready takes priority over active: accepted and fulfillable shows only ready, accepted
        // but unfulfillable shows active, and a quest that is not accepted shows neither.
        bool active = quest.accepted;
        bool ready = active ? quest.CanBeFulfilled() : false;
        if(ready)
        {
            active = false;
        }

        root.Find("stateBox/active").gameObject.SetActive(active);
        root.Find("stateBox/ready").gameObject.SetActive(ready);

        // Tier colours are applied only on the standard board; Plennys Plus rows keep their prefab
        // colours.
        if (!isPlennysPlus)
        {
            root.Find("btn").GetComponent<Image>().color = QuestLibrary.Get().questTierColours[quest.orderTier].A;
            root.Find("btn/payment_bg").GetComponent<Image>().color = QuestLibrary.Get().questTierColours[quest.orderTier].B;
            root.Find("btn/itm_bg").GetComponent<Image>().color = QuestLibrary.Get().questTierColours[quest.orderTier].B;
        }

        // The button hints follow the accepted flag: accepted quests offer complete and cancel,
        // the others accept and decline.
        ToolTippableUI tt = root.GetComponentInChildren<ToolTippableUI>();
        if (quest.accepted)
        {
            tt.aButton = TextObject.Quick("complete").ToString();
            tt.xButton = TextObject.Quick("cancel").ToString();
        }
        else
        {
            tt.aButton = TextObject.Quick("accept").ToString();
            tt.xButton = TextObject.Quick("decline").ToString();
        }
    }
    /// <summary>
    /// Right-click selects the row and then goes through the same decline-or-cancel flow as
    /// CancelSelectedQuest.
    /// </summary>
    public void RightClickOrder(int index, Transform root)
    {
        selectedOrder = quests[index];
        CancelSelectedQuest();
    }
    //If we're done with an order, we click on it
    public void SubmitOrder(int index, Transform root)
    {
        // The selection is set first so the confirm callback acts on this quest. The four outcomes
        // are: accepted and fulfillable asks to complete, accepted and unfulfillable shows an
        // error, acceptable asks to accept, and otherwise an error shows the accept limit.
        QuestBoardQuest quest = quests[index];
        selectedOrder = quest;

        if (quest.accepted == true)
        {
            if (quest.CanBeFulfilled())
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(UI_QuestBoardQuests.conf1.ToString());
                UI_ConfirmationDialog.instance.action += ConfirmFulfilQuest;
            }
            else
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText(UI_QuestBoardQuests.error1.ToString());
            }
            return;
        }
        else
        {
            if (quest.CanBeAccepted(isPlennysPlus))
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(UI_QuestBoardQuests.conf3.ToString());
                UI_ConfirmationDialog.instance.action += ConfirmAcceptQuest;
            }
            else
            {
                int max = quest.MaxQuestAmt(isPlennysPlus);
                ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText(UI_QuestBoardQuests.error2.ToString(max.ToString()));
            }
            return;
        }
        
    }

    /// <summary>
    /// Runs only from the confirmation dialog that SubmitOrder opened, and uses the quest chosen
    /// there.
    /// </summary>
    public void ConfirmFulfilQuest()
    {
        selectedOrder.Complete(isPlennysPlus);
        selectedOrder = null;
        Refresh();
    }
    public void ConfirmAcceptQuest()
    {
        selectedOrder.Accept();
        Refresh();
    }
    public void CancelSelectedQuest()
    {
        // No order is highlighted yet, or the one that was has just been handed in or dropped.
        if (selectedOrder == null) return;
        // A quest that is not accepted is only on offer, so it is declined rather than cancelled.
        if (!selectedOrder.accepted)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(UI_QuestBoardQuests.conf2.ToString());
            UI_ConfirmationDialog.instance.action += ConfirmDeclineSelectedQuest;

            return;
        }

        //lets just fucking make sure we actually have this as an active quest
        if (!isPlennysPlus)
        {
            if (!ManagerSingleton<WorldManager>.I().questBoardQuests.Contains(selectedOrder))
            {
                return;
            }
        }
        else
        {
            if (!ManagerSingleton<WorldManager>.I().plentysPlusQuests.Contains(selectedOrder))
            {
                return;
            }
        }

        ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(UI_QuestBoardQuests.conf2.ToString());
        UI_ConfirmationDialog.instance.action += ConfirmCancelSelectedQuest;
    }
    public void ConfirmDeclineSelectedQuest()
    {
        selectedOrder.Decline(isPlennysPlus);
        selectedOrder = null;
        Refresh();
    }
    public void ConfirmCancelSelectedQuest()
    {
        selectedOrder.Cancel(isPlennysPlus);
        selectedOrder = null;
        Refresh();
    }
}
