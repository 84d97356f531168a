/*
 * Shows one ooblet's detail card. Render stores the OobletStats, gives its UI model a random dance
 * idle and fills the text, XP meter and button enables through Refresh. Update then draws that
 * model at oobletHook every frame while an ooblet is set. EnterState is a small state machine that
 * picks which sections slide or fade in; focus locks the ooblet list beside the card and unfocus
 * unlocks it. Button handlers act on the ooblet through the managers, refresh this card and the
 * Grumboire new-ooblets panel, then drop back to unfocus, while renaming goes through the
 * on-screen keyboard whose callbacks return to focus.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class UI_OobletInfoNew : MonoBehaviour {
    /// <summary>
    /// The ooblet on display. Hide sets it to null, which also makes Update stop drawing.
    /// </summary>
    OobletStats ooblet;
    public Transform oobletHook;
    public TMP_Text xpText;
    public ContainedText oobletLevel;
    public UI_LinearMeter xpMeter;

    public ContainedText oobletNickname;
    public ContainedText oobletSpecies;
    
    public UI_GenericOobletListModule oobletList;
    public Transform menu;
    public Transform offscreen_right;
    public Transform onScreen;

    public ListBehaviourHandler generalInfoList;

    //BUTTONS
    public AltButtonJuice2 sendHomeBtn;
    public AltButtonJuice2 accessoriesBtn;
    public AltButtonJuice2 petBtn;
    public AltButtonJuice2 renameBtn;
    public AltButtonJuice2 retrieveBtn;

    //STATE     
    public enum State {
        unfocus, focus,
        unused, unused2,
        accessories, rename
    }

    /// <summary>
    /// Current card mode. The unused and unused2 values have no case in EnterState or BackState, so
    /// entering them runs only the old state's exit work.
    /// </summary>
    public State state;

    /// <summary>
    /// Shown by Refresh only while the ooblet's status is oobcoop.
    /// </summary>
    public GameObject increasingIcon;

    //RENDER AND REFRESH
    public void Render(OobletStats o) {
        gameObject.SetActive(true);
        // Parks the menu offscreen right at once, so a later focus slides it in from that side.
        ManagerSingleton<UIManager>.I().SlideSection_Instant(menu, offscreen_right, false);

        ooblet = o;
        // Random.Range with int arguments excludes the upper bound, so with three idles the index
        // is 0, 1 or 2.
        OobletAnimationGroup idle = OobletLibrary.Get().danceIdles[Random.Range(0, OobletLibrary.Get().danceIdles.Length)];
        this.ooblet.UIOoblet().OverrideIdle(idle, 1f);
        Refresh();
    }
    public void RenameClosing() {
        EnterState(State.focus);
    }

    /// <summary>
    /// Static entry point that finds an instance in the scene and refreshes it without rebuilding
    /// the list.
    /// </summary>
    public static void RefreshI() {
        FindObjectOfType<UI_OobletInfoNew>().Refresh();
    }

    /// <summary>
    /// Filled by LocalizeStrings, which Refresh calls every time. RetrieveBtn reads these objects,
    /// so a Refresh must have run first, as Render guarantees.
    /// </summary>
    public static TextObject speciesHeader_to, oobletLevel_to, alreadyFollowing_to, oobletNotNearby_to, thereIsntSpace_to;
    public static void LocalizeStrings() {
        // The {0} placeholder receives the species' visual name.
        speciesHeader_to = TextObject.Create("UI_General/speciesHeader", "species: <color=#b767a3>{0}</color>");
        oobletLevel_to = TextObject.Create("UI_Misc/lvl", "lvl {0}");
        alreadyFollowing_to = TextObject.QuickObj_Legacy("Already following.", "UI_Misc", 20);
        oobletNotNearby_to = TextObject.QuickObj_Legacy("Ooblet isn't nearby", "UI_Misc", 20);
        thereIsntSpace_to = TextObject.QuickObj_Legacy("There isn't space.", "UI_Misc", 20);
    }

    public void Refresh(bool incList = false) {
        LocalizeStrings();

        RefreshButtonEnables();

        // Shown as current over target for the current level, e.g. XP 40 with a target of 100
        // gives "40/100". The meter gets the same pair.
        xpText.text = ooblet.XP + "/" + ooblet.oobletType.XPTargetForNextMobletLevel(ooblet.level);
        xpMeter.SetValues(ooblet.XP, ooblet.oobletType.XPTargetForNextMobletLevel(ooblet.level));

        oobletNickname.SetText(ooblet.NickName);
        oobletSpecies.SetText(speciesHeader_to.ToString(ooblet.oobletType.visualName_obj));
        // Appending "" turns the int into a string, so level 5 becomes "lvl 5".
        oobletLevel.text = oobletLevel_to.ToString(ooblet.level + "");

        accessories.Refresh();
        accessoriesInInventory.Refresh();

        increasingIcon.SetActive(this.ooblet.status == OobletStats.Status.oobcoop);

        // Only ChangeOobletName passes true, so the list picks up the new nickname.
        if (incList) {
            oobletList.RefreshLists();
        }
    }

    /// <summary>
    /// Result codes: 0 can retrieve, 1 already following, 2 not in the player farm scene, 3 no
    /// instance in the world. The checks run in that order, so a following ooblet reports 1 even
    /// when it is away from the farm.
    /// </summary>
    int RetrieveStatus() {
        if(ooblet.status == OobletStats.Status.following) { return 1; }
        if (ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() != SceneTag.playerFarm) { return 2; }
        if (ooblet.oobletInWorld == null) { return 3; }

        return 0;
    }

    /// <summary>
    /// Accessories, pet and send home need a following ooblet, while retrieve needs status 0, which
    /// rules out following. The retrieve button is therefore never enabled at the same time as the
    /// other three.
    /// </summary>
    void RefreshButtonEnables() {
        bool isFollowing = ooblet.status == OobletStats.Status.following;
        bool isNearYou = RetrieveStatus() == 0;

        if (!isFollowing) {
            accessoriesBtn.Disable(true);
            petBtn.Disable(true);
            sendHomeBtn.Disable(true);
        } else {
            accessoriesBtn.UnDisable(true);
            petBtn.UnDisable(true);
            sendHomeBtn.UnDisable(true);
        }

        if (isNearYou) {
            retrieveBtn.UnDisable(true);
        } else {
            retrieveBtn.Disable(true);
        }
    }

    /// <summary>
    /// List render callback that shows the almanac's general info for this ooblet's species.
    /// </summary>
    public void RenderGeneralInfo(int index, Transform root) {
        UI_G_Almanac_OobletInfo.RenderGeneralInfo(ooblet.oobletType, index, root);
    }


    //BUTTONS
    public void BackState() {
        // Only focus to unfocus and accessories to focus are handled. In rename or unfocus a back
        // press does nothing; rename ends through the keyboard callbacks.
        switch (state) {
            case State.focus:
                EnterState(State.unfocus);
                break;
            
            case State.accessories:
                EnterState(State.focus);
                break;
        }
    }

    /// <summary>
    /// Every state except unfocus counts as focussed, including accessories and rename.
    /// </summary>
    public bool IsFocussed() {
        if (state == State.unfocus) { return false; }
        return true;
    }

    public void Hide() {
        // Leaves the card open while the player is interacting with it.
        if (IsFocussed()) { return; }

        this.gameObject.SetActive(false);

        ooblet = null;
    }

    private void Update() {
        if (ooblet == null) { return; }
        ooblet.UIOoblet().BeDrawn(oobletHook);
    }


    //SECTIONS
    public void ToggleFocus(bool b) {
        if (b) {
            EnterState(State.focus);
        } else {
            EnterState(State.unfocus);
        }
    }

    public void PetBtn() {
        // Each handler checks IsDisabled itself, because a press can still arrive on a disabled
        // button; RetrieveBtn uses this to explain why it is disabled.
        if (petBtn.IsDisabled()) { return; }

        // Looks up the PlayerOoblet that matches these stats so the manager can pet it.
        PlayerOoblet po = ManagerSingleton<OobletManager>.I().GetPlayerOobletByStats(ooblet);
        ManagerSingleton<OobletManager>.I().PetFromGrumboire(po);
    }

    public void ViewMovesBtn() {
        UI_MovesViewer mv = ManagerSingleton<UIManager>.I().GetPanel<UI_MovesViewer>();
        mv.Init(ooblet);
    }

    public void SendHomeBtn() {
        if (sendHomeBtn.IsDisabled()) { return; }

        // The status changes here, so this card and the Grumboire panel (if one exists) are
        // refreshed before unfocusing.
        ManagerSingleton<OobletManager>.I().OobletGoToHomeLocation(ooblet);
        Refresh();
        if(UI_GrumboireNewOoblets.instance != null) {
            UI_GrumboireNewOoblets.instance.Refresh();
        }

        EnterState(State.unfocus);
    }

    public void RetrieveBtn() {
        // A disabled press still explains why, using the RetrieveStatus code.
        if (retrieveBtn.IsDisabled()) {
            // Codes 2 and 3 share the not-nearby message. Any other code, including 0, shows
            // "err".
            switch(RetrieveStatus()) {
                case 1:
                    ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(alreadyFollowing_to.ToString());
                    break;
                case 2:
                case 3:
                    ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(oobletNotNearby_to.ToString());
                    break;
                default:
                    ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init("err");
                    break;
            }

            return;
        }

        // The entourage space check comes after the disabled check, so a full entourage is
        // reported only for ooblets that could otherwise be retrieved.
        if (!ManagerSingleton<OobletManager>.I().Followbabies_SpaceInEntourage()) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(thereIsntSpace_to.ToString());
            return;
        }

        // A status with no case takes no action here but still refreshes and unfocuses.
        switch (ooblet.status) {
            case OobletStats.Status.atHome:

                //Home buddies have their own message.
                UI_HomebuddyDialog.JoinEntourage(ooblet);
                break;

            case OobletStats.Status.workingAtProcessor:
                // A processor holds its ooblet at slot index 0.
                UI_OobCoopUI.TakeOobletOutOfCoopOrProcessor(0, ItemTag.processor, ooblet.MyCoop());
                break;

            case OobletStats.Status.oobcoop:
            case OobletStats.Status.oobcoop_new:
                try {
                    // Finds the ooblet's slot in its coop's assigned list; -1 means it is not
                    // listed and nothing is removed. Any exception during lookup or removal shows
                    // a generic error tip.
                    int i = new List<OobletStats>(ooblet.MyCoop().oobcoop_assignedOoblets).IndexOf(ooblet);
                    if (i != -1) {
                        UI_OobCoopUI.TakeOobletOutOfCoopOrProcessor(i, ItemTag.oobcoop, ooblet.MyCoop());
                    }
                } catch {
                    ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init("error");
                }
                break;
        }

        Refresh();
        if (UI_GrumboireNewOoblets.instance != null) {
            UI_GrumboireNewOoblets.instance.Refresh();
        }

        EnterState(State.unfocus);
    }

    public void RenameBtn() {
        EnterState(State.rename);
    }

    /// <summary>
    /// Worn-accessories panel, faded in and out by the accessories state. Refresh refreshes it
    /// together with the inventory panel.
    /// </summary>
    public Accessories_Worn accessories;
    public OobletInfo_AccessoriesInInventory accessoriesInInventory;
    public void AccessoriesBtn() {
        if (accessoriesBtn.IsDisabled()) { return; }

        EnterState(State.accessories);
    }
    /// <summary>
    /// Puts the menu on screen instantly without changing state.
    /// </summary>
    public void ForceMenu() {
        ManagerSingleton<UIManager>.I().SlideSection_Instant(this.menu, this.onScreen, true);
    }
    /// <summary>
    /// The first switch runs entry work for the new state and the second runs exit work for the old
    /// one. For example, focus to accessories fades the worn panel in and slides the inventory in,
    /// then makes the list interactable and slides the menu out. instant only skips that menu slide
    /// when leaving focus.
    /// </summary>
    public void EnterState(State s, bool instant = false) {
        Debug.Log("attempting to enter state " + s.ToString());
        // Returning on the same state keeps entry work, such as the keyboard subscriptions, from
        // running twice.
        if (s == this.state) { return; }

        State oldState = this.state;
        this.state = s;

        UIManager ui = ManagerSingleton<UIManager>.I();
        switch (this.state) {
            case State.focus:
                ui.SlideSection(menu, offscreen_right, onScreen);
                oobletList.MakeInteractable(false);
                ui.SelectAButton(menu);
                break;
            case State.unfocus:
                oobletList.MakeInteractable(true);
                // Unfocus scrolls the Grumboire list to this ooblet, so it needs
                // UI_GrumboireNewOoblets.instance to exist.
                UI_GrumboireNewOoblets.instance.ScrollToOoblet(ooblet);
                break;
            case State.accessories:
                ui.FadeSection(accessories.GetComponent<CanvasGroup>(), true);
                accessories.Init(ooblet);

                ui.SlideSection(accessoriesInInventory.transform, offscreen_right, onScreen);
                accessoriesInInventory.Init(ooblet);
                break;
            case State.rename:
                ui.GetPanel<UI_NewOnScreenKeyboard>().Init(ooblet.NickName, true);
                // Both keyboard outcomes lead back to focus through ChangeOobletName or
                // CancelOobletName.
                UI_NewOnScreenKeyboard.instance.action += ChangeOobletName;
                UI_NewOnScreenKeyboard.instance.cancel += CancelOobletName;
                break;
        }

        // Rename and unfocus have no exit work.
        switch (oldState) {
            case State.focus:
                oobletList.MakeInteractable(true);
                if (!instant) {
                    ui.SlideSection(menu, onScreen, offscreen_right, false);
                }
                break;
            case State.accessories:
                ui.FadeSection(accessories.GetComponent<CanvasGroup>(), false);
                ui.SlideSection(accessoriesInInventory.transform, onScreen, offscreen_right, false);
                break;
        }
    }     

    /// <summary>
    /// Sets the name first, so the Refresh(true) after returning to focus shows it on both the card
    /// and the list.
    /// </summary>
    public void ChangeOobletName(string name) {
        ooblet.NickName = name;
        EnterState(State.focus);
        Refresh(true);
    }

    /// <summary>
    /// The string argument is not read.
    /// </summary>
    public void CancelOobletName(string empty) {
        EnterState(State.focus);
        Refresh();
    }

}
