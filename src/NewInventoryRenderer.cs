/*
 * Lays out and draws the player's inventory grid: hotbar cells first, then the rest of the
 * inventory, then optionally one extra cell that shows the player's money as a gummies item. Init
 * sizes the two background panels and hooks RenderCell into the list handler. Refresh then sets
 * the list length and positions every cell, and the list handler calls RenderCell for each index.
 * The gummies cell is one static cell shared by all instances, and it is brought in step with the
 * money balance each time it is fetched.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NewInventoryRenderer : MonoBehaviour
{
  public ListBehaviourHandler lbh;
  private InventoryContainer inventory;
  public CustomGridLayoutGroup grid;
  public GameObject gummiesBG;
  public RectTransform hotbarbg;
  public RectTransform invbg;
  public const bool useNew = true;
  /// <summary>
  /// Must run before Refresh, which reads the inventory cached here. Backgrounds are 525 wide, for
  /// five 100-unit columns plus 25. For example, a hotbar of 5 gives ceil(5/5) = 1 row and height
  /// 125, and 25 cells with that hotbar give ceil(20/5) = 4 rows and height 425.
  /// </summary>
  public void Init()
  {
    inventory = InventoryManager.PlayerInv();
    lbh.renderDelegate += RenderCell;
    float hotbarRows = Mathf.Ceil(NumberLibrary.PlayerCharacterProperties.HotbarSize() / 5f);
    float inventoryRows = InventoryManager.PlayerInv().itms.Count - NumberLibrary.PlayerCharacterProperties.HotbarSize();
    inventoryRows /= 5;
    hotbarbg.sizeDelta = new Vector2(525, 25 + hotbarRows*100);
    invbg.sizeDelta = new Vector2(525, 25 + Mathf.Ceil(inventoryRows) * 100);
  }
  public void ResizeForGrumboire(Transform root)
  {
    float min = 0.85f;
    float max = 1.1f;
    // Depth of the last grid position, which is the lowest cell since every row moves y downward.
    float heightThis = Mathf.Abs(grid.positions[grid.positions.Length-1].y);
    float minY = 750;
    float maxY = 550;
    // ratio is 0 at a depth of 750 and 1 at 550, so the scale runs from 0.85 to 1.1; depth 650
    // gives 0.5 and a scale of 0.975. Only the upper end is clamped: depth 350 gives 1.6, cut to
    // 1.1, while depth 950 gives 0.6 and stays.
    float ratio = (minY - heightThis) / (minY - maxY);
    float lerp = Mathf.LerpUnclamped(min, max, ratio);
    if (lerp > max)
    {
      lerp = max;
    }
    root.localScale = lerp*Vector3.one;
  }
  [System.NonSerialized]
  public string standardTooltip = "transfer";
  public void OnDestroy()
  {
    // Clearing the static cell makes the next GummyCell call rebuild it from the current money.
    gummyCell = null;
  }
  public void Refresh(bool incGummies)
  {
    if (gummiesBG != null)
    {
      gummiesBG.SetActive(incGummies);
    }
    // With gummies, the list gets one entry past the inventory's items, and the layout gives that
    // last entry the gummies position.
    lbh.FillList(inventory.itms.Count + (incGummies ? 1 : 0));
    GridLayout_PlayerInv(incGummies);
  }
  private static readonly Color heldIconColor = new Color(0.34f, 0.34f, 0.34f, 0.25f);
  private static readonly Color defaultColor = new Color(1, 1, 1, 1);
  public static InventoryCell gummyCell;
  // The money the gummies cell last matched.
  static int gummyMoney;

  public void GridLayout_PLayerInv(bool incGummies)
  {
    Vector2 anchPos = Vector2.zero;
    int hotbarSize = NumberLibrary.PlayerCharacterProperties.HotbarSize();

    int listTotal = InventoryManager.PlayerInv().itms.Count;
    List<Vector2> positionList = new List<Vector2>();
    for (int i = 0; i < hotbarSize; i++)
    {
      positionList.Add(anchPos);
      anchPos.x += 100;
      if (anchPos.x >= 500)
      {
        anchPos.x = 0;
        anchPos.y -= 100;
      }
    }
    // An x back at 0 means the hotbar filled whole rows, so only a 50-unit gap is added. Otherwise
    // the partial row is closed as well (100) plus the gap. For example, a hotbar of 7 ends at
    // (200, -100), so the inventory starts at y = -250.
    if (anchPos.x == 0)
    {
      anchPos.x = 0;
      anchPos.y -= 50;
    }
    else
    {
      anchPos.x = 0;
      anchPos.y -= 150;
    }

    for (int i = hotbarSize; i < listTotal; i++)
    {
      positionList.Add(anchPos);
      anchPos.x += 100;
      if (anchPos.x >= 500)
      {
        anchPos.x = 0;
        anchPos.y -= 100;
      }
    }
    if (incGummies)
    {
      // The gummies cell sits at a fixed spot to the right of the five 100-wide columns, outside
      // the row flow.
      positionList.Add(new Vector2(550, 20 + 2));
    }
    grid.positions = positionList.ToArray();
    grid.UpdateGrid();
  }
  public void GridLayout_PlayerInv(bool incGummies)
  {
    GridLayout_PLayerInv(incGummies);
  }

  public void RenderCell(int index, Transform root)
  {
    // Any index for which the inventory returns null is drawn as the gummies cell.
    var cell = inventory.GetContents(index);
    if (cell == null)
    {
      cell = GummyCell();
    }

    string tooltip = standardTooltip;

    // An emptied standardTooltip falls back to the default prompt.
    if (tooltip == "")
    {
      tooltip = "transfer";
    }

    // Reference equality with the shared gummies cell decides isGummyCell. Each GummyCell call
    // here also resyncs the money balance.
    RenderCell(cell, root, (cell == GummyCell()), tooltip);
  }
  public static InventoryCell GummyCell()
  {
    if (gummyCell == null)
    {
      gummyCell = new InventoryCell();
      gummyCell.template = FullItemLibrary.Get().GetItem("gummiesitem");
      gummyCell.amt = ManagerSingleton<InventoryManager>.I().money;
    }
    // Money changed elsewhere since the last call is taken into the cell; otherwise the cell
    // amount is written back to money, so edits to gummyCell.amt become the player's money balance.
    if (ManagerSingleton<InventoryManager>.I().money != gummyMoney)
    {
      gummyCell.amt = ManagerSingleton<InventoryManager>.I().money;
    }
    ManagerSingleton<InventoryManager>.I().money = gummyMoney = gummyCell.amt;
    return gummyCell;
  }
  public static void RenderCell(InventoryCell cell, Transform root, bool isGummyCell = false, string tooltip = "transfer")
  {
    // The cell prefab must have these child paths; Transform.Find returns null for a missing one,
    // and the calls on it then throw.
    var icon = root.Find("btn/icon").GetComponent<Image>();
    var bg = root.Find("btn/amt_bg").gameObject;
    var text = root.Find("btn/amt_bg/amt").GetComponent<TMP_Text>();
    bool isEmpty = cell.IsEmpty();
    icon.sprite = isEmpty ? null : cell.template.Sprite;

    bg.SetActive(!isEmpty);

    if (!isEmpty)
    {
      text.text = cell.amt.ToString();
      // The cell currently held by UI_DepositTest keeps its amount hidden and its icon dimmed
      // below.
      if (UI_DepositTest.heldCell == cell)
      {
        bg.SetActive(false);
      }
    }

    icon.enabled = !isEmpty;
    var heldGraphic = UI_DepositTest.heldCell == cell;
    icon.color = (!heldGraphic) ? defaultColor : heldIconColor;
    root.GetComponentInChildren<Button>().interactable = true;
    var layout = root.GetComponent<LayoutElement>();
    if (layout != null)
    {
      // Keeps the gummies cell out of automatic layout.
      layout.ignoreLayout = isGummyCell;
    }
    var toolTipper = root.GetComponentInChildren<ToolTipper>(true);
    if (toolTipper != null)
    {
      // Empty cells get no button prompts.
      toolTipper.btn0 = cell.IsEmpty() ? "" : tooltip;
      toolTipper.btn1 = cell.IsEmpty() ? "" : tooltip;
    }
  }
}
