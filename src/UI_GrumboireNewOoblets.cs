/*
 * Ooblet page of the grumboire, where a list of ooblets drives a details panel. Hovering renders
 * the hovered ooblet unless the details panel is focussed. Submit focuses the details panel on the
 * chosen ooblet, and the alternate submit sends the ooblet home and refreshes. Update reads input
 * only while this panel is the top modal; cancel goes to the details panel first, and the tab
 * buttons go to UI_GrumboireModal.OpenNext.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;

public class UI_GrumboireNewOoblets : UI_Panel, IRecordInstance, IGrumboirePage
{
    public static UI_GrumboireNewOoblets instance;
    public UI_GenericOobletListModule oobletList;
    public UI_OobletInfoNew oobletInfo;

    public void RecordInstance()
    {
        instance = this;
    }

    public override float fontSizeScale { get { return 1.3f; } }
    
    public UILibrary.GrumboirePage PageOfGrumboire()
    {
        return UILibrary.GrumboirePage.ooblets;
    }

    public void Init()
    {
        // Labels for the list's actions; the fourth one is left empty.
        oobletList.Init(new string[] {
            TextObject.Quick("manage", "UI_Misc"),
            TextObject.Quick("send home", "UI_Misc"),
            TextObject.Quick("manage", "UI_Misc"),
            ""}, false, false);
        oobletList.SetSubmitAction(ChooseOoblet);
        oobletList.SetHoverAction(HoverOoblet);
        oobletList.SetAltSubmitAction(SendOobletHome);
        oobletList.SelectFirstOoblet();

    }

    void SendOobletHome(OobletStats ooblet)
    {
        ManagerSingleton<OobletManager>.I().OobletGoToHomeLocation(ooblet,
                    OobletStats.Status.atHome);
        Refresh();
    }

    /// <summary>
    /// Unfocuses the details panel instantly first, because HoverOoblet skips rendering while it is
    /// focussed; the new ooblet is drawn before the panel animates back into focus.
    /// </summary>
    public void ChooseOoblet(OobletStats ooblet)
    {
        Debug.Log("did cluck submit 2");
        if (oobletInfo.state != UI_OobletInfoNew.State.unfocus)
        {
            oobletInfo.EnterState(UI_OobletInfoNew.State.unfocus, instant: true);
        }

        HoverOoblet(ooblet);
        oobletInfo.EnterState(UI_OobletInfoNew.State.focus, instant: false);
    }

    void HoverOoblet(OobletStats ooblet)
    {
        if (oobletInfo.IsFocussed())
            return;
        oobletInfo.Render(ooblet);
    }

    /// <summary>
    /// While the details panel is focussed, cancel only steps it back and all other input is
    /// ignored. Otherwise cancel, or the grumboire button under keyboard and mouse, closes the
    /// book, and the tab or hot-item buttons move to the next or previous page.
    /// </summary>
    private void Update()
    {
        if (closing)
            return;

        if (ManagerSingleton<UIManager>.I().highestModal != this)
            return;
        
        InputController inputCtrl;
        Rewired.Player inputPlayer;
        InputController.GetInputObjects(out inputCtrl, out inputPlayer);

        if (oobletInfo.IsFocussed())
        {
            if (inputCtrl.CancelBtn(inputPlayer))
            {
                oobletInfo.BackState();
            }
            return;
        }
        
        if (inputCtrl.CancelBtn(inputPlayer) ||
            (inputCtrl.GrumboireBtn(inputPlayer) &&
             MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse))
        {
            CloseGrumboire();
        }

        if (inputCtrl.TabRightBtn(inputPlayer) || inputCtrl.HotItemUp(inputPlayer))
        {
            UI_GrumboireModal.OpenNext(this, UILibrary.GrumboirePage.ooblets, 1);
        }

        if (inputCtrl.TabLeftBtn(inputPlayer) || inputCtrl.HotItemDown(inputPlayer))
        {
            UI_GrumboireModal.OpenNext(this, UILibrary.GrumboirePage.ooblets, -1);
        }
    }

    public override void OnPanelIsClosing()
    {
        base.OnPanelIsClosing();
    }

        public void CloseGrumboire()
        {
            UI_GrumboireModal.Close();
            BeginClose();
        }

        /// <summary>
        /// Unfocuses the details panel before rebuilding the lists; it runs after an ooblet is sent
        /// home.
        /// </summary>
        internal void Refresh()
    {
        oobletInfo.EnterState(UI_OobletInfoNew.State.unfocus, instant: false);
        oobletList.RefreshLists();
    }

    /// <summary>
    /// Selects the ooblet's button when the list has one; an ooblet with no entry is ignored.
    /// </summary>
    internal void ScrollToOoblet(OobletStats ooblet)
    {
        Transform button = oobletList.TransformOfOoblet(ooblet);
        if (button != null)
        {

            ManagerSingleton<UIManager>.I().SelectAButton(button);
        }
    }
}
