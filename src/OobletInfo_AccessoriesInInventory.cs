/*
 * Lists the accessory items in the player's inventory for one ooblet, and toggles wearing an
 * accessory when it is submitted. Init binds the ooblet and the list callbacks. Each submit
 * re-reads the inventory, refills the list and keeps the selection near the same index.
 * LocalizeStrings must have run for the two error messages to exist.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OobletInfo_AccessoriesInInventory : MonoBehaviour
{
  public ListBehaviourHandler lbh;
  private OobletStats ooblet;
  private List<CollectableItem> items;
  public UI_OobletInfoNew oobletInfo;
  static TextObject noFeet;
  static TextObject noHands;

  /// <summary>
  /// Builds the two error texts that SubmitAccessory shows; they are static, so they are shared by
  /// every instance.
  /// </summary>
  public static void LocalizeStrings()
  {
    noFeet = TextObject.QuickObj("they've got no feet!", "UI_Misc", 20);
    noHands = TextObject.QuickObj("they've got no hands!", "UI_Misc", 20);
  }

  public void RenderAccessory(int index, Transform root)
  {
    var acc = items[index] as OobletAccessory;
    root.Find("btn/sprite").GetComponent<Image>().sprite = acc.Sprite;
  }

  public void Init(OobletStats o)
  {
    lbh.Reset();
    ooblet = o;
    lbh.renderDelegate += RenderAccessory;
    lbh.submitDelegate += SubmitAccessory;
    Refresh();
    // The list is filled before a selection is attempted, so index 0 can exist.
    lbh.TryToSelectIndex_FallBacktoClosest(0);
  }

  public void Refresh()
  {
    items = InventoryManager.PlayerInv().GetFilteredItemList(ItemLibrary.ItemIsOobletAccessory);
    lbh.FillList(items.Count);
  }

  bool AlreadyWorn(OobletAccessory acc)
  {
    return (ooblet.accessories != null && ooblet.accessories.Contains(acc));
  }

  private void SubmitAccessory(int index, Transform root)
  {
    var acc = items[index] as OobletAccessory;
    if (acc == null)
    {
      return;
    }

    // Wands need hands and shoes need legs. Other accessory types skip both checks.
    if (acc.type == OobletAccessory.AccessoryType.wand)
    {
      if (ooblet.oobletType.noHands)
      {
        ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(noHands.ToString(), -1, false, true);
        return;
      }
    }
    else if (acc.type == OobletAccessory.AccessoryType.shoes)
    {
      if (ooblet.oobletType.noLegs)
      {
        ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(noFeet.ToString(), -1, false, true);
        return;
      }
    }

    Debug.Log("attempting to wear " + acc.name);
    // Submitting a worn accessory takes it off; otherwise it is worn, together with the inventory
    // cell holding it.
    if (AlreadyWorn(acc))
    {
      ooblet.UnWearAccessory(acc);
    }
    else
    {
      var cell = InventoryManager.PlayerInv().GetCellContainingItem(acc);
      ooblet.WearAccessory(acc, cell);
    }
    Refresh();
    UI_Tooltip.ForceRefresh_S();
    // The list may have changed after wearing, so selection falls back to the closest index.
    lbh.TryToSelectIndex_FallBacktoClosest(index);
    oobletInfo.Refresh(false);
  }
}
