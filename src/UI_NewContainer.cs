/*
 * Runs the panel that shows a furniture item's container next to the player's inventory and moves
 * items between the two. Init binds the container and wires list-handler delegates for drawing,
 * selecting, clicking, double clicking, quick transfer and stack splitting. Each handler turns an
 * index into an InventoryCell, hands the move to UI_DepositTest, calls Refresh and rebuilds that
 * slot's tooltip. The carried item lives in the static UI_DepositTest.heldCell, which both grids
 * share; it drives the tooltip labels, the floating duplicate tile and cancel handling in Update.
 * Init must run before any handler because they all read container, and LocalizeStrings must run
 * before any tooltip or error tip, since the static TextObjects stay null until then.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using TMPro;

public class UI_NewContainer : UI_Panel, IRecordInstance {
	/// <summary>
	/// Set by RecordInstance; the static RefreshIfInstanced and CloseIfInstanced do nothing while
	/// it is null.
	/// </summary>
	public static UI_NewContainer instance;

	[SerializeField] public GameObject duplicateTile;
	[SerializeField] public Canvas canvas;
	
	/// <summary>
	/// Null when the selected cell is empty, which makes ShowInfoBox close the describer instead of
	/// opening it.
	/// </summary>
	CollectableItem hoverItem;

	GameObject lastHoverBtn;

	[SerializeField] public ContainedText invName;
	[SerializeField] public ContainedText contName;

	[SerializeField] public ListBehaviourHandler containerlbh;

	[HideInInspector] public InventoryContainer container;

	[SerializeField] public NewInventoryRenderer invRend;

	[SerializeField] public GameObject fridge;
	[SerializeField] public GameObject box;

	[SerializeField] MyContentSizeFitter fitter1;

	static TextObject containerFull;
	static TextObject nothingToTransfer;

	static TextObject yourStuffHeader;

	static TextObject dropTooltip;
	static TextObject swapTooltip;
	static TextObject moveTooltip;
	static TextObject dropOneTooltip;
	static TextObject moveHalfTooltip;
	static TextObject cancelTooltip;

	static TextObject quickMoveTooltip;

	static TextObject modifierTooltip;

	/// <summary>
	/// The last cell and tooltip shown, kept so Update can rebuild that tooltip when the split
	/// modifier changes; both stay null until a cell is first selected, clicked or transferred.
	/// </summary>
	InventoryCell prevCell = null;
	ToolTipper prevtt = null;

	/// <summary>
	/// The modifier state from the previous frame; Update compares against it to catch presses and
	/// releases.
	/// </summary>
	bool prevHoldModifier;

	public void RecordInstance () {
        instance = this;
    }

    public override float fontSizeScale {
        get {
            return 1.3f;
        }
    }

    public void ShowInfoBox () {
	
		if (hoverItem == null) {
            UI_FloatingItemDescriber.CloseIfInstanced(true);
		} else {
			// lastHoverBtn is set together with hoverItem in SelectCell, so the describer is
			// positioned at the button of the cell it describes.
			ManagerSingleton<UIManager>.I().GetPanel<UI_FloatingItemDescriber>().Mode_Slurry().Position(lastHoverBtn.GetComponentInChildren<AltButtonJuice2>().transform).DescribeThis(hoverItem);
		}
	}

    public override void OnPanelIsDestroyed()
    {
        UI_FloatingItemDescriber.CloseIfInstanced(true);
        // Refreshes the held item from the selected hotbar slot, so it matches the inventory after
        // this panel's moves.
        ManagerSingleton<InventoryManager>.I().RefreshHeldItem(ManagerSingleton<InventoryManager>.I().SelectedHotbarItem());
    }

    public void TransferAllToPlayerInventory () {
        // TransferAllBetween returns 1 when the source is empty, -1 when no stack was accepted and
        // 0 when at least one moved.
        int status = TransferAllBetween(container, Inv());

        if (status == -1) ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(UI_Processor.fullPockets.ToString(), -1, false, true);
		if (status == 1) ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(nothingToTransfer.ToString(), -1, false, true);
	}

    public void TransferAllToContainer () {
        int status = TransferAllBetween(Inv(), container);

        if (status == -1) ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(containerFull.ToString(), -1, false, true);
		if (status == 1) ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(nothingToTransfer.ToString(), -1, false, true);
	}

    /// <summary>
    /// Moves whole stacks only; a stack the target will not accept in full stays where it is, so
    /// nothing is split. Example: three non-empty stacks of which only the second is accepted gives
    /// 0, and the first and third remain in the source. Empty slots are skipped without affecting
    /// the result.
    /// </summary>
    public int TransferAllBetween (InventoryContainer from, InventoryContainer to) {
        int r = -1;
		if (!from.HasStuffInside()) return 1;
		for (int i = 0; i < from.itms.Count; i++) {
			if (!from.itms[i].IsEmpty()) {

				if (to.CanAcceptItem(from.itms[i].template, from.itms[i].amt)) {
					// The item is added to the target before the source is emptied, and only after
					// CanAcceptItem passes.
					to.Add(from.itms[i].template, from.itms[i].amt, false);	
					from.itms[i].FullyDeplete();
					r = 0;	
				}
			}
		}
		return r;
	}

	public void Init(TileStuff.TileObject_Furniture pwi) {

		invName.SetText(yourStuffHeader.ToString());
		contName.SetText(pwi.item.DisplayName(false) + ":");

		container = pwi.contents;

		// The column count comes from the furniture item, and cells are a fixed 80 by 80.
		containerlbh.GetComponent<GridLayoutGroup>().constraintCount = pwi.item.ContainerColumns();
		containerlbh.GetComponent<GridLayoutGroup>().cellSize = new Vector2(80,80);
		invRend.standardTooltip = "deposit";
		// Handlers are attached with +=, so each call to Init adds one more subscription to every
		// delegate.
		invRend.lbh.submitDelegate += ClickedOnInventoryCell;
		invRend.lbh.doubleSubmitDelegate += DoubleClickedOnInventoryCell;
		invRend.Init();

		invRend.lbh.selectDelegate += SelectCell_Inventory;
		invRend.lbh.deselectDelegate += HideTooltip;
		invRend.Refresh(false);

		// The quick-transfer binding is chosen once here: right click with a mouse, the X button
		// otherwise.
		if (ManagerSingleton<InputController>.I().UsingMouse()) {
			invRend.lbh.rightClickDelegate += QuickTransferFromInventory;
			containerlbh.rightClickDelegate += QuickTransferFromContainer;
		} else {
			invRend.lbh.xButtonDelegate += QuickTransferFromInventory;
			containerlbh.xButtonDelegate += QuickTransferFromContainer;
		}

		containerlbh.renderDelegate += DrawContainerCell;
		containerlbh.selectDelegate += SelectCell_Container;
		containerlbh.deselectDelegate += HideTooltip;
		containerlbh.submitDelegate += ClickedOnContainerCell;
		containerlbh.doubleSubmitDelegate += DoubleClickedOnContainerCell;
		// One list entry per container slot, drawn by DrawContainerCell; selection then starts at
		// slot 0 or the nearest valid slot.
		containerlbh.FillList(container.itms.Count);
		containerlbh.TryToSelectIndex_FallBacktoClosest(0);

		invRend.lbh.stackButtonDelegate += SplitInventoryStack;
		containerlbh.stackButtonDelegate += SplitContainerStack;

		FitFitters();

		string renderMode = "default";

		// Both visuals are hidden first so that the switch below leaves exactly one active.
		box.SetActive(false);
		fridge.SetActive(false);
		// Only this one reference value selects the fridge visual; every other item shows the box.
		if (pwi.item.referenceUUID == "eaf739b7365bb314c98cec9f9001d0d6") {
			renderMode = "fridge";
		}
		
		switch (renderMode) {
			case "fridge":
				fridge.SetActive(true);
				break;
			default:
				box.SetActive(true);
				break;
		}
	}

	public static void LocalizeStrings () {
		containerFull = TextObject.QuickObj("The container is full!", "UI_Misc", 20);
		nothingToTransfer = TextObject.QuickObj("Nothing to transfer...", "UI_Misc", 20);
		yourStuffHeader = TextObject.QuickObj("your stuff:", "UI_Misc", 20);
		dropTooltip = TextObject.Create("UI_General/droptt", "drop");
		swapTooltip = TextObject.Create("UI_General/swaptt", "swap");
		moveTooltip = TextObject.Create("UI_General/movett", "move");
		dropOneTooltip = TextObject.Create("UI_General/dropOnett", "drop one");
		moveHalfTooltip = TextObject.Create("UI_General/moveHalftt", "move half");
		cancelTooltip = TextObject.Create("UI_General/canceltt", "cancel");
		quickMoveTooltip = TextObject.Create("UI_General/quickMovett", "quick move");
		modifierTooltip = TextObject.Create("UI_General/modifiertt", "mode");
	}

	/// <summary>
	/// Picks the button labels from three facts: whether something is held, whether this cell is
	/// empty, and the modifier. Holding an item over an empty or same-template cell gives "drop"
	/// ("drop one" with the modifier); over a different template it gives "swap". With nothing
	/// held, a filled cell gives "move" ("move half") plus "quick move", and an empty cell gives
	/// blanks.
	/// </summary>
	void UpdateSlotTooltip (InventoryCell cell, ToolTipper tt) {
		prevCell = cell;
		prevtt = tt;

		bool hasHeldCell = UI_DepositTest.heldCell != null;
		bool cellIsEmpty = cell.IsEmpty();
		// The modifier only counts under the keyboard-and-mouse scheme; keyboard-only play gets
		// the half and one actions on btn2 instead.
		bool splitStackModifierHeld = ManagerSingleton<InputController>.I().SplitStackBtnHeld() && MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse;

		tt.SetBtn0OrMouseClick0(hasHeldCell ? cellIsEmpty || UI_DepositTest.heldCell.template == cell.template ? 
															(splitStackModifierHeld ? dropOneTooltip.ToString() : dropTooltip.ToString())
															: swapTooltip.ToString()
														  : cellIsEmpty ? "" 
																		: (splitStackModifierHeld ? moveHalfTooltip.ToString() : moveTooltip.ToString()));
		tt.SetBtn1OrMouseClick1(hasHeldCell ? "" : cellIsEmpty ? "" : quickMoveTooltip.ToString());

		if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.justKeyboard) {
			tt.btn2 = hasHeldCell ? cellIsEmpty || UI_DepositTest.heldCell.template == cell.template ? dropOneTooltip.ToString() : "" : cellIsEmpty ? "" : moveHalfTooltip.ToString();
		}
		else {
            tt.stackModifier = hasHeldCell ? cellIsEmpty || UI_DepositTest.heldCell.template == cell.template ? modifierTooltip.ToString() : "" : cellIsEmpty ? "" : modifierTooltip.ToString();
        }

		if (hasHeldCell) {
			// Over the cell it came from, the held item always offers drop, replacing the swap
			// label set above; over any other cell a cancel label is added.
			if (cell == UI_DepositTest.heldCell) {
				tt.SetBtn0OrMouseClick0(splitStackModifierHeld ? dropOneTooltip.ToString() : dropTooltip.ToString());
			}
			else {
				tt.btn3 = cancelTooltip.ToString();
			}
		} else {
			tt.btn3 = "";
		}

		UI_Tooltipper.ForceRefresh_S();
	}

    /// <summary>
    /// Label lengths can change, so the tooltip text is resized after the rebuild.
    /// </summary>
    void UpdatePrevTooltip()
    {
		UpdateSlotTooltip(prevCell, prevtt);
		UI_Tooltipper.RefreshTextSize();
	}

	void FitFitters () {
        MyContentSizeFitter.RefitThese(new MyContentSizeFitter[]{fitter1});
    }
	public void HideTooltip (int index, Transform root) {
		UI_FloatingItemDescriber.CloseIfInstanced(true);
	}

	public void SelectCell_Container (int index, Transform root) {
		SelectCell(container.GetContents(index), root);
	}

	public void SelectCell_Inventory (int index, Transform root) {
		SelectCell(InventoryManager.PlayerInv().GetContents(index), root);
	}

	public void SelectCell (InventoryCell cell, Transform root) {
		var tt = root.transform.GetComponentInChildren<ToolTipper>();
		UpdateSlotTooltip(cell, tt);

		// A null or empty cell clears hoverItem, so the describer closes.
		hoverItem = cell == null || cell.IsEmpty() ? null : cell.template;
		lastHoverBtn = root.gameObject;

		ShowInfoBox();
	}

	public void QuickTransferFromInventory (int index, Transform root) {
		var contents = InventoryManager.PlayerInv().GetContents(index);

		QuickTransfer(contents, container);

		var tt = root.transform.GetComponentInChildren<ToolTipper>();
		UpdateSlotTooltip(contents, tt);
	}

	public void QuickTransferFromContainer (int index, Transform root) {
		var contents = container.GetContents(index);
		
		QuickTransfer(contents, InventoryManager.PlayerInv());

		var tt = root.transform.GetComponentInChildren<ToolTipper>();
		UpdateSlotTooltip(contents, tt);
	}

	public void QuickTransfer (InventoryCell c, InventoryContainer otherContainer) {
		// Quick moves are ignored while an item is held by the cursor.
		if (UI_DepositTest.heldCell == null) {
			// The full message (the pockets' or the container's, whichever is the target) shows only
			// for a transferable, non-empty item, so empty slots and fixed items fail silently.
			if (!UI_DepositTest.TryTransfer(c, otherContainer) && !c.IsEmpty() && c.template.canBeTransferedToOtherInventory) {
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init((otherContainer == Inv() ? UI_Processor.fullPockets : containerFull).ToString(), -1, false, true);
			}
			// Runs whether or not the transfer succeeded.
			Refresh();
		}
	}

	public void DrawContainerCell (int index, Transform root) {
        
		// Container slots carry the "take" hint, matching the "deposit" hint Init sets on the
		// inventory renderer.
		NewInventoryRenderer.RenderCell(container.GetContents(index), root, false, "take");
	}

	public static void RefreshIfInstanced () {
        if (instance != null) instance.Refresh();
		
    }

	public static void CloseIfInstanced () {
		// The closing check stops a second BeginClose while the panel is already closing.
		if (instance != null && (!instance.closing)) instance.BeginClose();
	}

	/// <summary>
	/// The layout refit comes last so it measures the rebuilt lists.
	/// </summary>
	void Refresh () {
		DrawDuplicateTile();
		containerlbh.FillList(container.itms.Count);
		invRend.Refresh(false);
		FitFitters();
	}

    void DrawDuplicateTile()
    {
        if (duplicateTile == null) return;

		// The tile mirrors the held item's sprite and count, and is hidden when nothing, or an
		// empty cell, is held.
		if (UI_DepositTest.heldCell == null || UI_DepositTest.heldCell.IsEmpty()) {
			duplicateTile.SetActive(false);
		}
		else {
			duplicateTile.SetActive(true);

			var icon = duplicateTile.transform.Find("icon").GetComponent<Image>();
			var amtTMP = duplicateTile.transform.Find("amt_bg/amt").GetComponent<TMP_Text>();

			icon.sprite = UI_DepositTest.heldCell.template.Sprite;
			amtTMP.text = UI_DepositTest.heldCell.amt + "";
			
			HelperMonkey.I().SpriteSizeClamped(icon, 70);
		}
    }

	InventoryContainer Inv() {
		return InventoryManager.PlayerInv();
	}

	public void ClickedOnInventoryCell (int index, Transform root) {

		// Modifier plus click splits the stack instead of doing a normal pick-up or drop.
		if (ManagerSingleton<InputController>.I().SplitStackBtnHeld() && MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)  {
			SplitInventoryStack(index, root);
		}
		else {
			var cell = InventoryManager.PlayerInv().GetContents(index);
			UI_DepositTest.ClickedOnCell(cell);
			Refresh();

			var tt = root.transform.GetComponentInChildren<ToolTipper>();
			UpdateSlotTooltip(cell, tt);
		}
	}

	public void ClickedOnContainerCell (int index, Transform root) {

		var cell = container.GetContents(index);

		if (ManagerSingleton<InputController>.I().SplitStackBtnHeld() && MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)  {
			SplitContainerStack(index, root);
			return;
		}
		else {
			// A held item not allowed to change inventories is refused here with an error; the
			// inventory-side click has no such check. Refresh still runs in both branches.
			if (UI_DepositTest.heldCell != null && !UI_DepositTest.heldCell.IsEmpty() && !UI_DepositTest.heldCell.template.canBeTransferedToOtherInventory) {
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init_CenterOfScreen("Item cannot be moved!", false);
			}
			else {
				UI_DepositTest.ClickedOnCell(cell);
			}
			Refresh();
		}
		// Reached only on the normal click path; the split path returns earlier, and
		// SplitContainerStack updates its own tooltip.
		var tt = root.transform.GetComponentInChildren<ToolTipper>();
			UpdateSlotTooltip(cell, tt);
	}

	public void SplitInventoryStack (int index, Transform root) {
		var cell = InventoryManager.PlayerInv().GetContents(index);
		SplitStack(cell);

		var tt = root.transform.GetComponentInChildren<ToolTipper>();
		UpdateSlotTooltip(cell, tt);
	}
	public void SplitContainerStack (int index, Transform root) {
		var cell = container.GetContents(index);

		// The same guard as a normal click, so splitting cannot place a fixed item into the
		// container either.
		if (UI_DepositTest.heldCell != null && !UI_DepositTest.heldCell.IsEmpty() && !UI_DepositTest.heldCell.template.canBeTransferedToOtherInventory) {
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init_CenterOfScreen("Item cannot be moved!", false);
		}
		else {
			SplitStack(cell);
		}

		var tt = root.transform.GetComponentInChildren<ToolTipper>();
		UpdateSlotTooltip(cell, tt);
	}

	public void SplitStack (InventoryCell c) {
		UI_DepositTest.CickedOnCell_Stack(c);
		Refresh();
	}

	public void DoubleClickedOnInventoryCell (int index, Transform root) {
		var cell = InventoryManager.PlayerInv().GetContents(index);
		DoubleClickOnCell(cell);
	}

	public void DoubleClickedOnContainerCell (int index, Transform root) {
		var cell = container.GetContents(index);
		DoubleClickOnCell(cell);
	}

	public void DoubleClickOnCell (InventoryCell c) {

		// A double click gathers items only when the held item matches the clicked cell's
		// template.
		if (UI_DepositTest.heldCell == null || UI_DepositTest.heldCell.IsEmpty()) return;
		if (UI_DepositTest.heldCell.template != c.template) return;

		// A copy of the clicked cell keeps its template; only its amount is replaced below.
		InventoryCell invCell = new InventoryCell(c);

		InventoryCell fromContainer = UI_DepositTest.CondenceToCell(new InventoryCell(c), this.container);
		InventoryCell fromPockets = UI_DepositTest.CondenceToCell(new InventoryCell(c), InventoryManager.PlayerInv());

		InventoryCell combined = invCell;
		// The held amount becomes the two gathered totals combined, for example 4 from the
		// container and 7 from the pockets gives 11.
		combined.amt = fromContainer.amt + fromPockets.amt;

		UI_DepositTest.heldCell = combined;

		Refresh();
	}
    void Update()
    {
		// Input is ignored while the panel opens; while it closes, only the describer is shut.
		if (opening) return;

		if (closing) {
			UI_FloatingItemDescriber.CloseIfInstanced(true);
			return;
		}

		bool splitStackModifierHeld = ManagerSingleton<InputController>.I().SplitStackBtnHeld() && MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse;
        // The tooltip is rebuilt only when the modifier changes, not on every frame.
        if (prevHoldModifier != splitStackModifierHeld) {
            prevHoldModifier = splitStackModifierHeld;
            UpdatePrevTooltip();
        }

        InputController inputController; Rewired.Player rePlayer;
		InputController.GetInputObjects(out inputController, out rePlayer);

		// Cancel while holding: a non-transferable item must return to the inventory, so the
		// cancel is refused with an error. Otherwise the move is undone. The return stops the same
		// press from also closing the panel.
		if (UI_DepositTest.heldCell != null && inputController.CancelBtn(rePlayer)) {

			if (!UI_DepositTest.heldCell.IsEmpty() && !UI_DepositTest.heldCell.template.canBeTransferedToOtherInventory) {
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init_CenterOfScreen("This item has to be placed in your inventory!", false);
			} 
			else {
				UI_DepositTest.CancelItemMove();
				Refresh();
			}

			
			return;
		} 

		// Cancel with nothing held closes the panel.
		if (inputController.CancelBtn(rePlayer)) {
            BeginClose();
		}

        if (duplicateTile == null) return;
        if (!duplicateTile.activeSelf) return;

        // The duplicate tile follows a visible mouse cursor; otherwise it snaps to the selected
        // cell.
        if (inputController.UsingMouse() && Cursor.visible) {
			UI_Inventory.MatchDuplicateItemToCursor(duplicateTile, canvas);
            return;
		}

        UI_Inventory.MatchDuplicateItemToSelectedCell(duplicateTile);
    }

    public void InventorySizeMayHaveChanged () {
		// Refresh rebuilds both grids, so slot counts follow the current container and inventory
		// sizes.
		Refresh();
	}
}
