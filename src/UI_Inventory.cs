/*
 * Runs the inventory page of the grumboire. Init fills the header (tooltips, XP, gummy and zowie
 * counts, player name), hooks handlers onto the inventory renderer's list and lists the clubhouse
 * tokens the player owns. Clicks, double-clicks, stack splits and right-clicks go through
 * UI_DepositTest's static heldCell, which holds the item being moved; after each one the panel
 * refreshes and rebuilds that slot's button hints. Update draws the player preview, handles
 * page-turn, cancel and close input, and moves the floating duplicate tile. Each page-turn and
 * close path shown first asks CanClose, which refuses while an item is held.
 */
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using Stats;

public class UI_Inventory : UI_Panel, IRecordInstance, IGrumboirePage
{
    /// <summary>
    /// Set by RecordInstance. The static helpers treat a null instance, or one that is closing, as
    /// the panel not being shown.
    /// </summary>
    public static UI_Inventory instance;

    /// <summary>
    /// Floating tile that shows the held item. DrawDuplicateTile turns it on or off, Update moves
    /// it each frame and OnPanelIsClosing hides it.
    /// </summary>
    public GameObject duplicateTile;
    public Canvas canvas;
    public TMP_Text moneyText;
    public TMP_Text zowiesText;
    CollectableItem hoverItem;
    public GameObject infoBox;
    GameObject lastHoverBtn;
    public Transform playerHook;
    public RenderUIMesh gummiesIcon;
    public RenderUIMesh zowiesIcon;
    public TMP_Text[] playerName;
    public Vector2 start;
    public Vector2 space;
    public Vector2 hotbarSpace;
    public int columns;
    public NewInventoryRenderer invRend;
    public ListBehaviourHandler clubhouseTokens_list;
    /// <summary>
    /// Builds a new array from the four fixed UUIDs on every read, so callers in loops rebuild it
    /// each time. Its order decides which chColors entry each token gets, so chColors needs at
    /// least four entries.
    /// </summary>
    CollectableItem[] clubhouseTokens {
        get {
            string[] uuidz = new string[] {
                "ae71ad1177aa6ad43955213ebdf97e69",
                "d310b8be51bb7c4488f3b37a8e08f507",
                "fcc870f5e81f6204bb8f012bd4128426",
                "4ddd89873b55fbd468f3af5ee29a2901"
            };
            CollectableItem[] build = new CollectableItem[uuidz.Length];
            for (int i = 0; i < uuidz.Length; i++) {
                build[i] = FullItemLibrary.Get().GetItemByUUID(uuidz[i]);
            }
            return build;
        }
    }
    /// <summary>
    /// The owned subset of clubhouseTokens, in the same fixed order. Row i of clubhouseTokens_list
    /// renders entry i.
    /// </summary>
    List<CollectableItem> clubhouseTokens_got;
    /// <summary>
    /// Indexed by a token's position in the full clubhouseTokens array, not by its row in the owned
    /// list.
    /// </summary>
    public Color[] chColors;
    // The tooltip object themselves.
    public ToolTippableUI tt_clothing;
    public ToolTippableUI tt_wishies;
    public ToolTippableUI tt_furniture;
    public ContainedText levelPrefixContainer;
    public TMP_Text levelNumberText;


    public static TextObject furnitureTT;
    public static TextObject wishiesTT;
    public static TextObject clothingTT;
    public static TextObject levelPrefix;
    public static TextObject tinstleTasksTT;
    public static TextObject dropTooltip;
    public static TextObject swapTooltip;
    public static TextObject moveTooltip;
    public static TextObject dropOneTooltip;
    public static TextObject moveHalfTooltip;
    public static TextObject optionsTooltip;
    public static TextObject cancelTooltip;
    public static TextObject modifierTooltip;

    public static TextObject noMoreRecipes;
    public static TextObject cantReconstitoot;
    public static TextObject itsFull;
    public static TextObject placeItemFirst;
    public static TextObject inventoryFull;

    /// <summary>
    /// Must run before Init or any tooltip code, because those call ToString on these statics. Each
    /// entry takes a key and a default text, and some take a third note describing the label.
    /// </summary>
    public static void LocalizeStrings()
    {
        furnitureTT = TextObject.Create("UI_General/furnitureBtn", "Furniture");
        wishiesTT = TextObject.Create("UI_General/wishiesBtn", "Wishy Well");
        clothingTT = TextObject.Create("UI_General/clothingBtn", "Clothing");
        levelPrefix = TextObject.Create("UI_General/levelPrefix", "level");
        tinstleTasksTT = TextObject.Create("UI_General/TinstleTasks", "Tinstle Tasks");
        dropTooltip = TextObject.Create("UI_General/droptt", "drop");
		swapTooltip = TextObject.Create("UI_General/swaptt", "swap", "Label for the option to swap out one item in your inventory with the item you're holding.");
		moveTooltip = TextObject.Create("UI_General/movett", "move");
		dropOneTooltip = TextObject.Create("UI_General/dropOnett", "drop one", "Label for the option to remove one item from your held stack.");
		moveHalfTooltip = TextObject.Create("UI_General/moveHalftt", "move half");
		optionsTooltip = TextObject.Create("UI_General/optionstt", "options");
		cancelTooltip = TextObject.Create("UI_General/canceltt", "cancel");
        modifierTooltip = TextObject.Create("UI_General/modifiertt", "mode");
		noMoreRecipes = TextObject.Create("UI_General/noMoreRecipes", "There are no more recipes to learn...");
		cantReconstitoot = TextObject.Create("UI_General/cantReconstitoot", "Can't reconstitoot this!");
		itsFull = TextObject.Create("UI_General/itsFull", "It's full!");
		inventoryFull = TextObject.Create("UI_General/inventoryFull", "Your inventory is full!");
		placeItemFirst = TextObject.Create("UI_General/placeItemFirst", "Place your item first!");
    }

    /// <summary>
    /// Publishes this panel as the static instance used by RefreshIfInstanced, ClosedOrClosing and
    /// CanClose callers.
    /// </summary>
    public void RecordInstance()
    {
        instance = this;
    }

    /// <summary>
    /// Besides the base close, this hides the duplicate tile and drops the held-cell reference so
    /// no item stays in hand once the page is gone.
    /// </summary>
    public override void OnPanelIsClosing()
    {
        base.OnPanelIsClosing();
        if (duplicateTile != null)
        {
            duplicateTile.SetActive(false);
        }
        UI_DepositTest.heldCell = null; // :( again more horror shit to try to combat us trying to close a panel with a held item. 
        UI_FloatingItemDescriber.CloseIfInstanced();
    }

    public void Init()
    {
        // The tasks button is enabled only when the system toggle is on. Otherwise it stays
        // visible with a "?" tooltip. The wishies button below follows the same rule.
        if (SystemToggle.Get().TinstleTasks())
        {
            tinstleTasksBtn.UnDisable();
            tinstleTasksBtn.GetComponent<ToolTippableUI>().tooltipMessage = tinstleTasksTT.ToString();
        }
        else
        {
            tinstleTasksBtn.Disable();
            tinstleTasksBtn.GetComponent<ToolTippableUI>().tooltipMessage = "?";
        }

        if (WishyWellInteractor.WishiesAvailable())
        {
            wishiesBtn.UnDisable();
            tt_wishies.tooltipMessage = wishiesTT.ToString();
        }
        else
        {
            wishiesBtn.Disable();
            tt_wishies.tooltipMessage = "?";
        }

        tt_furniture.tooltipMessage = furnitureTT.ToString();
        tt_clothing.tooltipMessage = clothingTT.ToString();
        levelPrefixContainer.text = levelPrefix.ToString();
        RenderXP();

        // The inventory size is recomputed before the renderer is built so the cell count matches
        // the current inventory.
        ManagerSingleton<InventoryManager>.I().RefreshInventorySize();
        foreach (TMP_Text tmp in playerName)
        {
            tmp.text = ManagerSingleton<InventoryManager>.I().PlayerName;
        }

        int amt = ManagerSingleton<InventoryManager>.I().money;
        // Passes true unless the count is exactly one, so 0 and 5 gummies both take the same name
        // form and only 1 differs.
        moneyText.text = amt .ToString() + " " + ItemLibrary.Get().gummy.DisplayName(amt != 1);
        // sparklePoints can be null here; in that case the count shows as 0.
        int zowieAmt = ManagerSingleton<InventoryManager>.I().sparklePoints == null? 0: ManagerSingleton<InventoryManager>.I().sparklePoints.amt;
        zowiesText.text = zowieAmt.ToString() + " " + ItemLibrary.Get().zowie.DisplayName(zowieAmt != 1);
        gummiesIcon.Render(GraphicsLibrary.Get().gummiesMesh, GraphicsLibrary.Get().justForGummies);
        zowiesIcon.Render(ItemLibrary.Get().zowie.GetUIMesh(true), GraphicsLibrary.Get().biggerSwatch);



        // Submit and double-submit are attached before invRend.Init; select, deselect and render
        // are attached after it.
        invRend.lbh.submitDelegate += ClickedOnInventoryCell;
        invRend.lbh.doubleSubmitDelegate += DoubleClickInventoryCell;
        invRend.Init();
        invRend.lbh.selectDelegate += SelectCell;
        invRend.lbh.deselectDelegate += DeselectCell;
        invRend.lbh.renderDelegate += SecondaryRenderInventoryCell;
        // Right-click or the X button is chosen once, from the input mode at Init time. Switching
        // devices later does not change which one is hooked.
        if (ManagerSingleton<InputController>.I().UsingMouse())
        {
            invRend.lbh.rightClickDelegate += RightClickCell;
        } else
        {
            invRend.lbh.xButtonDelegate += RightClickCell;
        }
        invRend.lbh.stackButtonDelegate += SplitStack;
        invRend.Refresh(false);
        // With a pad, whose menu button acts on the selected cell, the first cell is selected.
        if (!ManagerSingleton<InputController>.I().UsingMouse())
        {
            invRend.lbh.TryToSelectIndex_FallBacktoClosest(0);
        }
        // Called again on every Refresh, so the page keeps fitting its parent when the cell count
        // changes.
        invRend.ResizeForGrumboire(invRend.transform.parent);

        // The owned-token list must be built before FillList, which uses its count as the number
        // of rows.
        GetGotClubhouseTokens();
        clubhouseTokens_list.renderDelegate += RenderClubhouseToken;
        clubhouseTokens_list.FillList(clubhouseTokens_got.Count);
    }

    /// <summary>
    /// Finds the row's token in the full array to choose its colour. For example, if the player
    /// owns tokens 0 and 2, row 1 holds token 2, so indexInAll becomes 2 and chColors[2] is used.
    /// The label shows the owned count, and the "mesh" child renders the token's mesh.
    /// </summary>
    void RenderClubhouseToken(int index, Transform root)
    {
        int indexInAll = 0;
        for (int i = 0; i < clubhouseTokens.Length; i++) {
            if (clubhouseTokens_got[index] == clubhouseTokens[i])
            {
                indexInAll = i;
            }
        }
        root.GetComponent<Image>().color = chColors[indexInAll];
        CollectableItem gotItem = clubhouseTokens_got[index];
        root.GetComponent<ContainedText>().SetText(ManagerSingleton<InventoryManager>.I().clubhouseTokenInventory.NumberOfThisItem(gotItem).ToString());
        root.Find("mesh").GetComponent<RenderUIMesh>().Render(clubhouseTokens_got[index].mesh, null, clubhouseTokens_got[index].replacementTexture);
    }

    /// <summary>
    /// Keeps each fixed token with a count of one or more and skips tokens with zero, so the order
    /// is kept.
    /// </summary>
    void GetGotClubhouseTokens() {
        clubhouseTokens_got = new List<CollectableItem>();
        for (int i = 0; i < clubhouseTokens.Length; i++)
        {
            CollectableItem thisOne = clubhouseTokens[i];
            if (ManagerSingleton<InventoryManager>.I().clubhouseTokenInventory.NumberOfThisItem(thisOne) >= 1)
            {
                clubhouseTokens_got.Add(clubhouseTokens[i]);
            }
        }
    }

	/// <summary>
	/// Runs for every rendered cell. It rebuilds the slot's button hints and lights the
	/// "notification" child only when the cell holds the hard-coded item with at least 4 of it.
	/// This is the same threshold that enables Assemble and that Assemble consumes.
	/// </summary>
	public void SecondaryRenderInventoryCell(int index, Transform root)
    {
        InventoryCell cell = InventoryManager.PlayerInv().GetContents(index);
        ToolTipper tt = root.transform.GetComponentInChildren<ToolTipper>();
        UpdateSlotTooltip(cell, tt);
        
		Transform notificationNode = root.Find("notification");
		// Cell layouts without a "notification" child are skipped.
		if(notificationNode != null) {
			// Does this belong here?  Making the notification transform attached to each cell might make more logical sense,
			// but that's shifting things around a lot to solve a problem that might be a special case anyway.
			bool active = false;
			if(! cell.IsEmpty() && cell.template.referenceUUID == "1095dad8cf820c24a8ecaf76a7295f1a" && cell.amt >= 4) {
				active = true;
			}
			notificationNode.gameObject.SetActive(active);
		}
    }

	/// <summary>
	/// Saves the cell and tooltipper so Update can redo the hints when the modifier changes. Button
	/// 0 works like this: holding over an empty or same-type cell gives drop (or drop one with the
	/// modifier); holding over another type gives swap; an empty cell with nothing held gives
	/// blank; a filled cell gives move (or move half). For example, holding apples over apples with
	/// the modifier gives "drop one".
	/// </summary>
	void UpdateSlotTooltip(InventoryCell cell, ToolTipper tt) {
        prevCell = cell;
        prevtt = tt;
        bool heldActive = UI_DepositTest.heldCell != null;
		bool cellEmpty = cell.IsEmpty();

		// 2024/06/04: As when we tried to do something similar before, only in keyboard and gamepad mode.
		// We're going to try to expend that to mouse+keyboard.
		bool splitStackModifierHeld = ManagerSingleton<InputController>.I().SplitStackBtnHeld() && MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse;

		tt.SetBtn0OrMouseClick0(heldActive? (cellEmpty || UI_DepositTest.heldCell.template == cell.template) ? (splitStackModifierHeld ? dropOneTooltip.ToString() : dropTooltip.ToString()) : swapTooltip.ToString() : (cellEmpty? "" : (splitStackModifierHeld ? moveHalfTooltip.ToString() : moveTooltip.ToString())));
		// Options appear only with nothing held and a filled cell, matching CellRightClickedOn,
		// which ignores empty cells and held states.
		tt.SetBtn1OrMouseClick1(heldActive? "" : (cellEmpty? "" : optionsTooltip.ToString()));

		//mouse and keyboard players can SHIFT + left click to move a HALF stack of items from one slot to another; all others will still see SPACE in the third slot of the ToolTipper.
		if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse) {
			// Keyboard-and-mouse shows the half/one action as a third button label. Other schemes
			// show a "mode" label on the stack-modifier slot instead.
			tt.btn2 = heldActive? (cellEmpty || UI_DepositTest.heldCell.template == cell.template) ? dropOneTooltip.ToString() : "" : (cellEmpty? "" : moveHalfTooltip.ToString());
		} else {
			tt.stackModifier = heldActive? (cellEmpty || UI_DepositTest.heldCell.template == cell.template) ? modifierTooltip.ToString() : "" : (cellEmpty? "" : modifierTooltip.ToString());
		}

		// While holding, cancel is offered over every cell except the one the item came from. Over
		// that cell, button 0 is forced to drop or drop one.
		if (heldActive)
		{
			if (cell == UI_DepositTest.heldCell) {
				tt.SetBtn0OrMouseClick0(splitStackModifierHeld ? dropOneTooltip.ToString() : dropTooltip.ToString());
			} else {
				tt.btn3 = cancelTooltip.ToString();
			}
		}
		else
		{
			tt.btn3 = "";
		}
		// Forces the visible tooltip to pick up the new labels at once rather than on its next
		// natural refresh.
		UI_Tooltipper.ForceRefresh_S();
    }

	/// <summary>
	/// The last cell and tooltipper passed to UpdateSlotTooltip. UpdatePrevTooltip uses them to
	/// redraw when the modifier key changes.
	/// </summary>
	InventoryCell prevCell;
	ToolTipper prevtt;
	/// <summary>
	/// Modifier state from the previous frame, so Update redraws hints only on press or release and
	/// not every frame.
	/// </summary>
	bool prevHoldModifier;
    /// <summary>
    /// Rebuilds the last slot's hints and resizes the tooltip text, since the labels can change
    /// length (for example "move" and "move half").
    /// </summary>
    void UpdatePrevTooltip() {
        UpdateSlotTooltip(prevCell, prevtt);
        UI_Tooltipper.RefreshTextSize();
    }

    /// <summary>
    /// True when no instance has been recorded or the recorded one has started closing.
    /// </summary>
    public static bool ClosedOrClosing()
    {
        if (instance == null) {
            return true;
        }
        if (instance.closing)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// With keyboard-and-mouse and the split modifier held, a click acts as SplitStack. Otherwise
    /// UI_DepositTest picks up, places or swaps. Refresh then redraws the duplicate tile and cells,
    /// and the hints are rebuilt because the held state has just changed.
    /// </summary>
    public void ClickedOnInventoryCell(int index, Transform root)
    {
        InventoryCell c = InventoryManager.PlayerInv().GetContents(index);
        if (ManagerSingleton<InputController>.I().SplitStackBtnHeld() && MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse) {
            SplitStack(index, root);
            return;
        }
        UI_DepositTest.ClickedOnCell(c);
        Refresh();
        
        ToolTipper tt = root.transform.GetComponentInChildren<ToolTipper>();
        UpdateSlotTooltip(c, tt);
    }

    /// <summary>
    /// Acts only while a non-empty item is held and the clicked cell has the same template.
    /// CondenceToCell's result becomes the new held cell. Double-clicking a different item does
    /// nothing.
    /// </summary>
    public void DoubleClickInventoryCell(int index, Transform root)
    {
        if (UI_DepositTest.heldCell != null && !UI_DepositTest.heldCell.IsEmpty())
        {
            InventoryCell clicked = InventoryManager.PlayerInv().GetContents(index);
            if (UI_DepositTest.heldCell.template != clicked.template)
            {
                return;
            }
            UI_DepositTest.heldCell = UI_DepositTest.CondenceToCell(clicked, InventoryManager.PlayerInv());
            Refresh();
        }
    }

	/// <summary>
	/// Shared by the stack button delegate and modifier clicks. The same refresh-then-hints order
	/// as a normal click keeps the tile and labels in sync.
	/// </summary>
	public void SplitStack(int index, Transform root) {
		InventoryCell c = InventoryManager.PlayerInv().GetContents(index);
        UI_DepositTest.CickedOnCell_Stack(c);
        Refresh();
		ToolTipper tt = root.transform.GetComponentInChildren<ToolTipper>();
        UpdateSlotTooltip(c, tt);
	}

    /// <summary>
    /// An empty or null cell leaves hoverItem null, so ShowInfoBox closes the describer instead of
    /// opening it.
    /// </summary>
    public void SelectCell(int index, Transform root)
    {
        InventoryCell c = InventoryManager.PlayerInv().GetContents(index);
        ToolTipper tt = root.transform.GetComponentInChildren<ToolTipper>();
        UpdateSlotTooltip(c, tt);
        hoverItem = c == null || c.IsEmpty() ? null : c.template;
        lastHoverBtn = root.gameObject;
        ShowInfoBox();
    }
    public void DeselectCell(int index, Transform root)
    {
        HideInfoBox();
    }

    /// <summary>
    /// Anchors the floating describer at the AltButtonJuice2 under the last hovered cell. This
    /// needs lastHoverBtn to have been set by SelectCell.
    /// </summary>
    public void ShowInfoBox()
    {
        if (hoverItem == null)
        {
            UI_FloatingItemDescriber.CloseIfInstanced();
            return;
        }
        ManagerSingleton<UIManager>.I().GetPanel<UI_FloatingItemDescriber>().Mode_Slurry().Position(lastHoverBtn.GetComponentInChildren<AltButtonJuice2>().transform).Mode_Inventory().DescribeThis(hoverItem);
    }


    public void HideInfoBox()
    {
        UI_FloatingItemDescriber.CloseIfInstanced();
    }

    /// <summary>
    /// Bound to right-click for mouse users and to the X button for pads, as chosen in Init.
    /// </summary>
    public void RightClickCell(int index, Transform root)
    {
        CellRightClickedOn(InventoryManager.PlayerInv().GetContents(index));
    }


    /// <summary>
    /// Passes false, so the inventory size is not recomputed; only the tile, cells and layout are
    /// redrawn.
    /// </summary>
    public static void RefreshIfInstanced()
    {
        if (instance != null)
        {
            instance.Refresh(false);
        }
    }

    /// <summary>
    /// The default true also recomputes the inventory size first, which handlers use after actions
    /// that can change capacity or contents.
    /// </summary>
    void Refresh(bool alsoRefreshInventoryItself = true)
    {
        if (alsoRefreshInventoryItself)
        {
            ManagerSingleton<InventoryManager>.I().RefreshInventorySize();
        }
        DrawDuplicateTile();
        invRend.Refresh(false);
        invRend.ResizeForGrumboire(invRend.transform.parent);
    }

    void DrawPlayer()
    {
        UIPlayer.I().BeDrawn(playerHook);
    }

    public static void ShowInfoBox_S(CollectableItem itm, GameObject infoB, GameObject infoB_simple, Vector3 pos)
    {
    }

    // Update is called once per frame
    void Update()
    {
        // During the open and close animations only the player preview is drawn or hidden, and no
        // input is read.
        if (opening)
        {
            DrawPlayer();
            return;
        }
        else if (closing)
        {
            UIPlayer.I().BeHidden();
            return;
        }

		// Computed the same way as in UpdateSlotTooltip so the change check matches what the hints
		// show.
		bool splitStackModifierHeld = ManagerSingleton<InputController>.I().SplitStackBtnHeld() && MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse;
		if (prevHoldModifier != splitStackModifierHeld) {
			prevHoldModifier = splitStackModifierHeld;
			UpdatePrevTooltip();
		}

        DrawPlayer();
        // While a context menu is open, this page ignores input and stops moving the duplicate
        // tile.
        if (UI_ContextMenu.instance != null)
        {
            return;
        }

        InputController input;
        Rewired.Player inputPlayer;
        // Each check below reads one frame's input from the same controller and Rewired player.
        InputController.GetInputObjects(out input, out inputPlayer);

        //all of tehse things need to turn off input or else we get the "continuous input" issue
        if (input.TabRightBtn(inputPlayer) || input.HotItemUp(inputPlayer))
        {
            // A page turn while holding an item shows an error and stops, so the held item cannot
            // leave with the page. Right or up moves +1; left or down moves -1.
            if (!CanClose())
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(placeItemFirst.ToString(), -1, false, true);
                return;
            }
            UI_GrumboireModal.OpenNext(this, UILibrary.GrumboirePage.inventory, 1);
            UIPlayer.I().BeHidden();
        }

        if (input.TabLeftBtn(inputPlayer) || input.HotItemDown(inputPlayer))
        {
            if (!CanClose())
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(placeItemFirst.ToString(), -1, false, true);
                return;
            }
            UI_GrumboireModal.OpenNext(this, UILibrary.GrumboirePage.inventory, -1);
            UIPlayer.I().BeHidden();
        }
        // Cancel or right-click while holding returns the item. The early return stops the same
        // press from also closing the grumboire in the next check.
        if (UI_DepositTest.heldCell != null)
        {
            if (input.CancelBtn(inputPlayer) || input.RightClickDown())
            {
                UI_DepositTest.CancelItemMove();
                Refresh();
                return;
            }
        }
        // The grumboire button closes the page only under keyboard-and-mouse. Either way, closing
        // happens only when this page is the top modal.
        if (input.CancelBtn(inputPlayer) || (input.GrumboireBtn(inputPlayer) && MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse))
        {
            if (ManagerSingleton<UIManager>.I().highestModal == this)
            {
                if (!CanClose())
                {
                    ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(placeItemFirst.ToString(), -1, false, true);
                    return;
                }
                CloseGrumboire();
            }
        }

        // Tile positioning below runs only while DrawDuplicateTile has the tile active.
        if (duplicateTile == null || !duplicateTile.activeSelf)
        {
            return;
        }

        // The tile follows the pointer only when the mouse is in use and the cursor is visible.
        // Otherwise it snaps to the selected cell.
        if (input.UsingMouse() && Cursor.visible)
        {
            MatchDuplicateItemToCursor(duplicateTile, canvas);
        }
        else
        {
            MatchDuplicateItemToSelectedCell(duplicateTile, true);
        }
    }

    public void CloseGrumboire()
    {
        UI_GrumboireModal.Close();
        BeginClose();
    }

    /// <summary>
    /// Dividing by scaleFactor turns screen pixels into canvas units. For example, a mouse at (800,
    /// 400) with a scale factor of 2 gives (400, 200).
    /// </summary>
    public static void MatchDuplicateItemToCursor(GameObject tile, Canvas c)
    {
        ((RectTransform)tile.transform).anchoredPosition = Input.mousePosition * (1/c.scaleFactor);
    }

    /// <summary>
    /// With requireKeyword, the selected object's parent name must contain "cell",
    /// case-insensitively. If it doesn't, or nothing is selected, the tile is moved to 3000 on each
    /// axis instead of onto a cell.
    /// </summary>
    public static void MatchDuplicateItemToSelectedCell(GameObject tile, bool requireKeyword = false)
    {
        bool valid = true;
        GameObject cell = ManagerSingleton<InputController>.I().GetEventSystem().currentSelectedGameObject;
        if (requireKeyword && cell != null && !cell.transform.parent.gameObject.name.ToLower().Contains("cell"))
        {
            valid = false;
        }
        Vector3 targetPos = new Vector3(3000f, 3000f, 3000f);
        if (cell != null && valid)
        {
            targetPos = cell.transform.position;
        }
        tile.transform.position = targetPos;
    }

    /// <summary>
    /// The cell the open context menu acts on. Use, eat, assemble, drop and delete all read it
    /// after the menu closes.
    /// </summary>
    InventoryCell cellLastSelected_forContextMenu;
    /// <summary>
    /// Builds three parallel lists, one entry per option in each, which must stay the same length
    /// for UI_ContextMenu.Init. Use appears for potions, eat for playerEat items, and assemble for
    /// the hard-coded item, enabled only at 4 or more. Delete and drop are always listed but are
    /// enabled only when deleteItems is on and the item can be deleted.
    /// </summary>
    public void CellRightClickedOn(InventoryCell c)
    {
        if (c.IsEmpty() || UI_DepositTest.IsHeld())
        {
            //sorry dude you are NOT sorting this, let's help ourselves avoid nasty outcomes like overwriting held items
            return;
        }
        CollectableItem itm = c.template;
        cellLastSelected_forContextMenu = c;

        List<string> btnTexts = new List<string>();
        List<System.Action> actions = new List<System.Action>();
        List<bool> enables = new List<bool>();

        if (itm.IsTaggedAs(ItemTag.potion))
        {
            btnTexts.Add(UI_ContextMenu.useBtn.ToString());
            actions.Add(UsePotion);
            enables.Add(true);
        }

        if (itm.IsTaggedAs(ItemTag.playerEat))
        {
            btnTexts.Add(UI_ContextMenu.eatBtn.ToString());
            actions.Add(TryEat);
            enables.Add(true);
        }
        if (itm.referenceUUID == "1095dad8cf820c24a8ecaf76a7295f1a")
        {
            btnTexts.Add(UI_ContextMenu.assembleBtn.ToString());
            actions.Add(Assemble);
            enables.Add(c.amt >= 4);
        }

        btnTexts.Add(UI_ContextMenu.deleteBtn.ToString());
        actions.Add(DeleteItem);
        enables.Add(SystemToggle.Get().deleteItems && itm.canBeDeleted);

        btnTexts.Add(UI_ContextMenu.dropBtn.ToString());
        actions.Add(DropItem);
        enables.Add(SystemToggle.Get().deleteItems && itm.canBeDeleted);

        ManagerSingleton<UIManager>.I().GetPanel<UI_ContextMenu>().Init(actions, btnTexts.ToArray(), enables.ToArray());
        // The title is set through the instance after Init has opened the menu.
        UI_ContextMenu.instance.SetTitle(itm.DisplayName(false));
    }

    /// <summary>
    /// If no unlearned partial recipe is left, an error is shown and nothing is consumed. Otherwise
    /// 4 items are taken, the statistic is logged and the recipe reward is shown in front of the
    /// grumboire.
    /// </summary>
    public void Assemble()
    {
        Reward reward = new Reward();
        reward.rewardType = Reward.RewardType.recipe;
        reward.item = ManagerSingleton<InventoryManager>.I().GetUnlearnedPartialRecipe();
        if (reward.item == null)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(noMoreRecipes.ToString());
            return;
        }
        cellLastSelected_forContextMenu.ConsumeAmt(4);
		ManagerSingleton<Statistics>.I().LogAction(ActionType.assembleARecipe, 1);
		ManagerSingleton<UIManager>.I().GetPanel<UI_JunkGet_Simple>().Go(new Reward[] { reward });
        UI_JunkGet_Simple.instance.ForegroundForGrumboire();
    }

    /// <summary>
    /// Only HarvestedItem templates can be eaten here; other items are ignored. If the sleep
    /// multiplier is below 1 and eating would pass max energy, a confirmation runs Eat instead. For
    /// example, 90 energy plus 20 against a max of 100 gives 110, which asks first.
    /// </summary>
    public void TryEat()
    {
        HarvestedItem item = cellLastSelected_forContextMenu.template as HarvestedItem;
        if (item == null)
        {
            return;
        }
        if (NumberLibrary.TimeSinceSleptMultiplier() < 1)
        {
            int maxEnergy = NumberLibrary.PlayerEnergySize(true);
            if (ManagerSingleton<InventoryManager>.I().currentPlayerEnergy + item.PlayerEnergyInc > maxEnergy)
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init("You're overtired. Eating this might not give you more energy. Do you still want to eat it?");
                UI_ConfirmationDialog.instance.action += Eat;
                return;
            }
        }
        Eat();
    }
    /// <summary>
    /// Eats from the context-menu cell and shows the grumboire's meter.
    /// </summary>
    public void Eat()
    {
        cellLastSelected_forContextMenu.Eat();
        UI_GrumboireModal.instance.ShowMeter();
    }
    public void UsePotion()
    {
        PotionHelper.UsePotion_S(cellLastSelected_forContextMenu);
    }
    /// <summary>
    /// Shows the inventory grid and the clothing button group again.
    /// </summary>
    public void ClosedClothingInventory()
    {
        invRend.transform.parent.gameObject.SetActive(true);
        clothingBtnGrp.SetActive(true);
    }

    public UI_LinearMeter meter;
    public TMP_Text xpText_total;
    public AltButtonJuice2 tinstleTasksBtn;
    public AltButtonJuice2 wishiesBtn;

    void RenderXP()
    {
        RenderXP(meter, xpText_total, levelNumberText);
    }

    /// <summary>
    /// Shows the level number, sets the meter from XP against the current cap, and prints the
    /// rounded XP. For example, 42.6 XP with a cap of 100 prints "43/100 xp".
    /// </summary>
    public static void RenderXP(UI_LinearMeter meter, TMP_Text xpText_total, TMP_Text lvl)
    {
        lvl.text = ManagerSingleton<InventoryManager>.I().PlayerLevel.ToString();
        meter.HardSet(ManagerSingleton<InventoryManager>.I().playerXP, UI_DaySummary.GetCurrentCap());
        xpText_total.text = TextObject.Create("UI_General/xpFormat", "{0}/{1} xp").ToString(new string[] { Mathf.RoundToInt(ManagerSingleton<InventoryManager>.I().playerXP) + "", UI_DaySummary.GetCurrentCap() + "" });
    }

    public GameObject clothingBtnGrp;

    /// <summary>
    /// Closes the grumboire and this page at once, then opens the wardrobe. While holding, it only
    /// shows an error.
    /// </summary>
    public void OpenClothingInventory()
    {
        if (!CanClose())
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(placeItemFirst.ToString(), -1, false, true);
            return;
        }
        UI_GrumboireModal.Close();
        BeginInstantClose();
        ManagerSingleton<UIManager>.I().GetPanel<UI_Wardrobe>().Init();
    }

    /// <summary>
    /// The page closes only when TryFurnish(true) returns true; otherwise it stays open.
    /// </summary>
    public void OpenFurniture()
    {
        if (!CanClose())
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(placeItemFirst.ToString(), -1, false, true);
            return;
        }
        //go into this panel and open the furniture;
        if (UI_NewFurnitureEditor.TryFurnish(true))
        {
            UI_GrumboireModal.Close();
            BeginInstantClose();
        }
    }

    /// <summary>
    /// Opens tasks only when the toggle allows them. Otherwise the click does nothing beyond the
    /// held-item check.
    /// </summary>
    public void OpenTinstleTasks()
    {
        if (!CanClose())
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(placeItemFirst.ToString(), -1, false, true);
            return;
        }
        if (SystemToggle.Get().TinstleTasks())
        {
            UI_GrumboireModal.Close();
            BeginInstantClose();
            ManagerSingleton<UIManager>.I().GetPanel<UI_TinstleTasks_New>().Init();
        }
    }

    /// <summary>
    /// Opens the sparkle-spend panel only when wishies are available, after the held-item check.
    /// </summary>
    public void OpenSparklesUI()
    {
        if (!CanClose())
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(placeItemFirst.ToString(), -1, false, true);
            return;
        }
        if (!CanClose())
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(placeItemFirst.ToString(), -1, false, true);
            return;
        }
        if (WishyWellInteractor.WishiesAvailable())
        {
            UI_GrumboireModal.Close();
            BeginInstantClose();
            ManagerSingleton<UIManager>.I().GetPanel<UI_SparkleSpend>().Init();
        }
    }



    /// <summary>
    /// Checks the static instance rather than this object, and skips the refresh while that panel
    /// is missing or closing.
    /// </summary>
    public void InventorySizeMayHaveChanged()
    {
        if (instance == null || instance.closing)
        {
            return;
        }
        Refresh();
    }

    /// <summary>
    /// Drops the context-menu cell, then fully refreshes so the size and cells update.
    /// </summary>
    public void DropItem()
    {
        ManagerSingleton<InventoryManager>.I().DropItem(cellLastSelected_forContextMenu);
        Refresh();
    }

    /// <summary>
    /// Only asks for confirmation. DoDelete runs on confirm and deletes whatever
    /// cellLastSelected_forContextMenu holds at that time.
    /// </summary>
    public void DeleteItem()
    {
        string msg = $"Delete <color=#4be8c1>{cellLastSelected_forContextMenu.template.DisplayName(false)}</color>?";
        ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(msg);
        UI_ConfirmationDialog.instance.action += DoDelete;
    }
    private void DoDelete()
    {
        ManagerSingleton<InventoryManager>.I().DeleteItem(cellLastSelected_forContextMenu);
        Refresh();
    }
    /// <summary>
    /// Hides the tile when nothing is held. Otherwise it copies the held item's sprite and amount
    /// into the "icon" and "amt_bg/amt" children and clamps the sprite to size 70.
    /// </summary>
    void DrawDuplicateTile()
    {
        if (duplicateTile == null)
        {
            return;
        }
        if (UI_DepositTest.heldCell == null || UI_DepositTest.heldCell.IsEmpty())
        {
            duplicateTile.SetActive(false);
            return;
        }
        duplicateTile.SetActive(true);
        Image icon = duplicateTile.transform.Find("icon").GetComponent<Image>();
        TMP_Text amt = duplicateTile.transform.Find("amt_bg/amt").GetComponent<TMP_Text>();
        icon.sprite = UI_DepositTest.heldCell.template.Sprite;
        amt.text = UI_DepositTest.heldCell.amt.ToString() ?? "";
        HelperMonkey.I().SpriteSizeClamped(icon, 70);
    }

    /// <summary>
    /// Tells the grumboire which page this is, for OpenNext paging.
    /// </summary>
    public UILibrary.GrumboirePage PageOfGrumboire()
    {
        return UILibrary.GrumboirePage.inventory;
    }

    /// <summary>
    /// Returns true only when no item is held or the held cell is empty. Every navigation and close
    /// path shown uses it to avoid leaving with an item in hand.
    /// </summary>
    public static bool CanClose()
    {
        if (UI_DepositTest.heldCell == null || UI_DepositTest.heldCell.IsEmpty())
        {
            return true;
        }
        return false;
    }
}
