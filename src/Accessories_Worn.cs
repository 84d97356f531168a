/*
 * Shows one row per accessory slot of an ooblet and lets the player take off what it wears. Init
 * stores the ooblet, gives it an empty accessory list if it has none, hooks DrawWornItem and
 * RemoveAccessory into the list handler, and fills one row per AccessoryType value, so each row
 * index is cast back to its slot type. RemoveAccessory unwears an item only if the player
 * inventory can accept it, then refreshes the info panel and the selection.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using ItemData;

using MessyData;

using LoREmu;

public class Accessories_Worn : MonoBehaviour
{
    public ListBehaviourHandler wornLbh;
    /// <summary>
    /// After Init this is the ooblet's own accessories list object, not a copy, so changes on
    /// either side show in both.
    /// </summary>
    public List<OobletAccessory> worn;
    OobletStats oob;
    public UI_OobletInfoNew oobletInfo;
    
    public void Init(OobletStats o)
    {
        wornLbh.Reset();

        oob = o;
        if (oob.accessories == null)
            oob.accessories = new List<OobletAccessory>();
        InitWornLbh();
    }

    private void InitWornLbh()
    {
        worn = oob.accessories;
        wornLbh.renderDelegate += DrawWornItem;
        wornLbh.submitDelegate += RemoveAccessory;
        // One row per AccessoryType value, e.g. four values give rows 0..3; the casts in
        // DrawWornItem and RemoveAccessory assume the enum values run from 0 without gaps.
        wornLbh.FillList(Enum.GetValues(typeof(OobletAccessory.AccessoryType)).Length);
    }

    public void Refresh()
    {
        wornLbh.FillList(Enum.GetValues(typeof(OobletAccessory.AccessoryType)).Length);

        Scroller s = GetComponentInChildren<Scroller>();
        // A Scroller child is optional; when present its buttons are fetched again after the rows
        // are redrawn.
        if(s)
            s.FetchButtons();
    }

    public void DrawWornItem(int index, Transform root)
    {
        OobletAccessory.AccessoryType accType = (OobletAccessory.AccessoryType)index;

        // Slots the ooblet type cannot use, a wand without hands or shoes without legs, are hidden
        // rather than drawn as empty.
        if (accType == OobletAccessory.AccessoryType.wand && oob.oobletType.noHands)
        {
            root.gameObject.SetActive(false);
            return;
        }

        if(accType == OobletAccessory.AccessoryType.shoes && oob.oobletType.noLegs)
        {
            root.gameObject.SetActive(false);
            return;
        }

        OobletAccessory acc = oob.WornAccessoryOfType(accType);
        bool isEmpty = true;
        if (acc != null)
            isEmpty = false;
        root.Find("type").GetComponent<ContainedText>().SetText(accType.ToString());
        root.Find("btn").gameObject.SetActive(!isEmpty);
        root.Find("empty").gameObject.SetActive(isEmpty);
        // An empty slot shows only its type label and the empty marker; no sprite or tooltip is
        // set.
        if (isEmpty)
        {
            return;
        }

        root.Find("btn/img").GetComponent<Image>().sprite = acc.Sprite;
        
        ToolTippableUI tooltip = root.Find("btn").GetComponent<ToolTippableUI>();

        tooltip.tooltipMessage = acc.DisplayName(false);
        tooltip.aButton = "remove";
    }

    public void RemoveAccessory(int index, Transform root)
    {
        OobletAccessory.AccessoryType type = (OobletAccessory.AccessoryType)index;
        OobletAccessory acc = oob.WornAccessoryOfType(type);
        if (acc == null) return;

        // When the inventory cannot take the item, it stays worn and only an error tip with the
        // full-pockets text appears.
        if (!InventoryManager.PlayerInv().CanAcceptItem(acc))
        {
            UI_OobletInfoNew.LocalizeStrings();
            ManagerSingleton<UIManager>.I().
                GetPanel<UI_ErrorTip>(null, 0).
                Init(UI_Processor.fullPockets.ToString());
            return;
        } else
        {
            oob.UnWearAccessory(acc);
            oobletInfo.Refresh();
            // Keeps the selection on this row or the closest one still available after the redraw.
            wornLbh.TryToSelectIndex_FallBacktoClosest(index);
        }
    }
}
