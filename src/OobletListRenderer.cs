/*
 * Shows a scrollable list of ooblets with name, level, XP bar and status, and draws each ooblet's
 * model into its row every frame. Init builds the row template from prefab, sets its button
 * tooltips, and hooks the render, submit, alternate submit and select callbacks. Refresh replaces
 * the data and refills the list. Callers supply actions through the Set methods, and those actions
 * receive the OobletStats at the chosen index. With sortByStatus, the list is ordered by status,
 * so indices refer to the sorted list.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OobletListRenderer : MonoBehaviour
{
  public ListBehaviourHandler list;
  private List<OobletStats> ooblets;
  private List<OobletStats> oobletsToGreyOut;
  public GameObject prefab;
  public UI_Panel panelIBelongTo;
  System.Action<OobletStats> submitAction;
  System.Action<OobletStats> hoverAction;
  System.Action<OobletStats> altSubmitAction;

  public SimpleScroller2 scroller;
  private bool useStencilShader;
  private bool sortByStatus;
  public const float scrollMask_upperPadding = 50;
  /// <summary>
  /// Bounds padding for normal drawing; stencil drawing uses 0 and -50 instead.
  /// </summary>
  public const float scrollMask_lowerPadding = 00;

  public static void LocalizeStrings()
  {
    // Builds the text for every status once, so a TextObject exists for each status key.
    for (int i = 0; i < System.Enum.GetNames(typeof(OobletStats.Status)).Length; i++)
    {
      OobletStatusString((OobletStats.Status)i);
    }
  }
  static string OobletStatusString(OobletStats.Status status)
  {
    string statusStr;
    switch (status)
    {
      case OobletStats.Status.following: statusStr = "following"; break;
      case OobletStats.Status.atHome: statusStr = "at home"; break;
      case OobletStats.Status.oobcoop_new: statusStr = "coop"; break;
      case OobletStats.Status.workingAtProcessor: statusStr = "busy"; break;
      case OobletStats.Status.inWildlands: statusStr = "wildlands"; break;
      default: statusStr = ""; break;
    }


    // The key uses the enum name, and the English text above is the default, which is empty for
    // statuses not listed.
    return TextObject.Create("UI_Misc/OobletsStatus_" + status.ToString(), statusStr).ToString();
  }

  public void RenderOoblet(int index, Transform root)
  {
    OobletStats ooblet = ooblets[index];
    var name = root.Find("btn/oobletName/GameObject/name").GetComponent<TMP_Text>();
    if (ooblet == null)
    {
      name.text = "null";
      return;
    }

    // The name is cut to 11 by ElipsisTruncate.
    name.text = UIManager.ElipsisTruncate(ooblet.NickName, 11);
    root.Find("btn/oobletLevel/GameObject/n").GetComponent<TMP_Text>().text = TextObject.Create("UI_Misc/lvl", "lvl {0}").ToString(ooblet.level.ToString());
    float currentXP = ooblet.XP;
    float levelUpXP = ooblet.oobletType.XPTargetForNextMobletLevel(ooblet.level);
    root.GetComponentInChildren<UI_LinearMeter>().SetValues(currentXP, levelUpXP);
    var statusText = root.Find("btn/status/n").GetComponent<TMP_Text>();
    string status = OobletStatusString(ooblet.status);
    statusText.text = status;
    // A row is greyed when the ooblet is busy at a coop or processor and greyOutBusyOoblets is
    // set, or when it is in the list from GreyOutOoblets.
    GraphicsLibrary.GreyOut(root.gameObject, (ooblet.AssignedToCoopOrProcessor() && greyOutBusyOoblets) || (oobletsToGreyOut != null && oobletsToGreyOut.Contains(ooblet)), true, false);
  }
  [System.NonSerialized]
  public bool greyOutBusyOoblets = false;

  public void GreyOutOoblets(List<OobletStats> oobs)
  {
    oobletsToGreyOut = oobs;
  }

  internal void SetHoverAction(System.Action<OobletStats> _hoverAction)
  {
    hoverAction = _hoverAction;
  }

  internal void SetSubmitAction(System.Action<OobletStats> _submitAction)
  {
    submitAction = _submitAction;
  }

  internal void SetAltSubmitAction(System.Action<OobletStats> _altSubmitAction)
  {
    altSubmitAction = _altSubmitAction;
  }

  internal void Init(List<OobletStats> oobs, string tooltipA, string tooltipB, bool useStencilShader = false, bool sortByStatus = false)
  {
    this.useStencilShader = useStencilShader;
    this.sortByStatus = sortByStatus;
    // The prefab copy becomes the list's source item, and the tooltips below are set on that copy.
    list.uiList.sourceItem = Instantiate(prefab, list.uiList.transform);
    var toolTippers = list.uiList.sourceItem.GetComponentsInChildren<ToolTipper>();
    foreach (ToolTipper tooltipper in toolTippers)
    {
      tooltipper.SetBtn0OrMouseClick0(tooltipA);
      tooltipper.SetBtn1OrMouseClick1(tooltipB);
    }

    ooblets = oobs;
    if (sortByStatus)
    {
      // OrderBy is stable, so ooblets with the same status keep their given order. It builds a new
      // list, leaving the caller's unchanged.
      ooblets = oobs.OrderBy(x => x.status).ToList();
    }
    list.renderDelegate += RenderOoblet;
    list.submitDelegate += SubmitOoblet;
    list.rightClickDelegate += AltSubmitOoblet;
    // Right click and the X button both run the alternate action.
    list.xButtonDelegate += AltSubmitOoblet;
    list.selectDelegate += SelectOoblet_Index;
  }

  internal void Refresh(List<OobletStats> oobs)
  {
    ooblets = oobs;
    if (sortByStatus)
    {
      ooblets = oobs.OrderBy(x => x.status).ToList();
    }
    // An inactive object only gets the new data here, and its list is not refilled.
    if (gameObject.activeSelf)
    {
      list.FillList(ooblets.Count);
    }
  }

  void SelectOoblet_Index(int index, Transform root)
  {
    hoverAction?.Invoke(ooblets[index]);
  }

  public void AltSubmitOoblet(int index, Transform root)
  {
    altSubmitAction?.Invoke(ooblets[index]);
  }
  public void SubmitOoblet(int index, Transform root)
  {
    submitAction?.Invoke(ooblets[index]);
  }
  internal void SelectFirstOoblet()
  {
    if (ooblets == null || ooblets.Count == 0)
    {
      return;
    }
    SelectOoblet_Index(0, null);
  }

  void Update()
  {
    // No drawing while the panel is opening or closing.
    if (panelIBelongTo.opening || panelIBelongTo.closing)
      return;
    if (gameObject.activeInHierarchy)
    {
      for (int i = 0; i < (ooblets == null ? (0) : (ooblets.Count)); i++)
      {
        var ooblet = ooblets[i];

        // Row i's hook receives ooblet i.
        Transform root = list.uiList.items[i].transform.Find("btn/mobletHook");
        DrawOoblet(root, ooblet, useStencilShader ? 3 : 1);
      }
    }
  }

  public Transform TransformOfOoblet(OobletStats oob)
  {
    try
    {
      // IndexOf gives -1 for an ooblet not in the list; that, or any other exception, yields null.
      return list.uiList.items[ooblets.IndexOf(oob)].transform;
    }
    catch
    {
      return null;
    }
  }

  public void DrawOoblet(Transform hook, OobletStats oobletStats, int index = 1)
  {
    // Index 3 selects stencil drawing.
    var useStencil = index == 3;

    float upper = useStencil ? (0) : scrollMask_upperPadding;
    float lower = useStencil ? (-50) : scrollMask_lowerPadding;

    // Any result other than -1 from IsOutsideBounds skips the draw, so only rows inside the scroll
    // area are drawn.
    if (scroller.IsOutsideBounds(hook as RectTransform, upper, lower) != -1)
    {
      return;
    }

    oobletStats.UIOoblet(index, false, useStencil, false).BeDrawn(hook);
  }
}
