/*
 * Runs the deposit window, where the player moves items from their inventory into a DepositTest
 * until its requirements are met, then confirms to finish a quest or a town project. Deposit slots
 * pair by index with the requirement list, and each slot is capped to its required item and amount
 * before anything is poured in. Clicks on inventory cells fill the deposit, and clicks on deposit
 * cells send a slot back to the player. Refresh redraws both lists and turns the ready button on
 * or off. A group of static click handlers shares heldCell, startCell and mLastHeldFrame to pick
 * up, split, merge, swap and drop item stacks on the cursor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;
using DG.Tweening;

public class UI_DepositTest : UI_Panel, IRecordInstance {
	public static UI_DepositTest instance;

	public Canvas canvas;

	public static CollectableItem chosenItem;

	public NewInventoryRenderer inventoryRenderer;
	public MyContentSizeFitter fitter;
    
	public ListBehaviourHandler deposit_lbh;
	DepositTest deposit;

	public void RecordInstance() {
		instance = this;
	}

	/// <summary>
	/// Backing field for the stack on the cursor. It may be a cell of an inventory itself, after a
	/// full pickup, or a detached copy.
	/// </summary>
	private static InventoryCell mHeldCell;
	public static InventoryCell heldCell {
		get {
			return mHeldCell;
		}
		set {
			// Clearing the held cell records the frame for IsHeld and forgets where the drag
			// began.
			mHeldCell = value;
			if (mHeldCell == null) {
				mLastHeldFrame = Time.frameCount;
				startCell = null;
			}
		}
	}
    private static int mLastHeldFrame;
	// Keep track of what cell we are starting from.
	public static InventoryCell startCell { get; set; }
	public GameObject duplicateTile;
	public ContainedText depositName, depositMessage;
	public AltButtonJuice2 submitBtn;

	public void DepositAllButton() {
		deposit.PullAllFromPlayerInventory();
		Refresh(true);
	}


	public void ReadyButton() {
		// Even if clicked while disabled, the button does nothing.
		if (submitBtn.IsDisabled()) {
			return;
		}

		bool keyReady = false;

		// allow for key deposits 
		if (deposit.isNotTownProjectDeposit) {

			InventoryContainer invDeposit = deposit.depositedItems;
			// Key deposits are ready when the deposited items meet the requirements; town project
			// deposits ask the project whether it can be activated.
			keyReady = deposit.depositRequirements.PlayerHas(invDeposit);
		} else {
			keyReady = deposit.tp.CanBeActivated();
		}

		if (keyReady) {
			ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>(null, 1).Init("Really?", 0, false);
			// Only DoUnlock runs on confirm; Cancel is empty, so backing out leaves the deposited
			// items in place.
			UI_ConfirmationDialog.instance.action += DoUnlock;
			UI_ConfirmationDialog.instance.cancelAction += Cancel;
		} else {
			ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>(null).ShowText("You don't have all the required items for this!");
		}
	}

	void DoUnlock_JustQuest() {
		ManagerSingleton<QuestManager>.I().CompleteQuest(deposit.associatedQuest);
		BeginClose();
        // Completes the deposit's quest, closes the window and removes the deposit object.
        deposit.PoofDestroy();
    }
    
	void DoUnlock(){
		if (deposit.isNotTownProjectDeposit) {
			DoUnlock_JustQuest();
			return;
		}
		
		TownProjectState cc = deposit.tp;
		cc.BeDone();
		if (cc.id == TownProjects.TownProjectTag.houseFixUp0) {
			// Set before Refresh(true), whose RefreshStack call then sees the deposit as empty.
			deposit.renderAsEmpty = true;
		}
		Refresh(true);
		BeginClose();
		if (cc.id == TownProjects.TownProjectTag.houseFixUp0) {
			// The house fix-up event fires only after the window has started closing.
			EventChain_TownProjects.instance.HouseFixupDone(null);
		}
	}
	
	void Cancel(){
	}

	public void Init(TownProjects.TownProjectTag tptag) {
		// Uses the first deposit in the scene whose project tag matches. With no match the panel
		// is left without a deposit.
		var ds = FindObjectsOfType<DepositTest>();
		foreach (var d in ds) {
			if (d.tp.id == tptag) {
				Init(d);
				return;
			}
		}
	}

	public void Init(DepositTest d){
		deposit = d;
		depositName.SetText(d.depositName);
		depositMessage.SetText(d.depositMessage);
		inventoryRenderer.standardTooltip = "add";
        // The submit delegate is attached before the renderer's own Init. The secondary render
        // delegate is added after it and runs on top of the renderer's normal cell drawing.
        inventoryRenderer.lbh.submitDelegate += ClickedOnInventoryCell;
        inventoryRenderer.Init();

		inventoryRenderer.lbh.renderDelegate += SecondaryRenderInventoryCell;
		deposit_lbh.renderDelegate += RenderDepositCell;
		deposit_lbh.submitDelegate += ClickedOnDepositCell;
		deposit_lbh.selectDelegate += SelectedDepositCell;
		deposit_lbh.deselectDelegate += DeselectedDepositCell;

		Refresh(false);
		// Selection and the layout passes come after Refresh, so the grid and size fitters measure
		// the filled lists.
		inventoryRenderer.lbh.TryToSelectIndex_FallBacktoClosest(0);

		deposit_lbh.GetComponent<CustomGridLayoutGroup>().UpdateGrid();
		deposit_lbh.GetComponent<MyContentSizeFitter>().Resize();
		fitter.Resize(false);
	}

	void SecondaryRenderInventoryCell(int index, Transform root){

		InventoryCell c = InventoryManager.PlayerInv().GetContents(index);
		if (c == null) {
			// A null slot is drawn as the gummy cell.
			c = GummyCell();
		}
		bool greyOut = false;
		if (!c.IsEmpty()) {
			// Greys out items the deposit does not need or has enough of. Example: needing 3 wood
			// with 3 already deposited means 3 <= 3, so wood greys out.
			if ((!deposit.depositRequirements.IncludesThis(c.template)
			|| deposit.depositRequirements.NumberOfThisItem(c.template) <= deposit.depositedItems.NumberOfThisItem(c.template))) {
				greyOut = true;
			}
		}

		if (c.IsEmpty()) {
			greyOut = true;
		}

		
		// The Button stays interactable even when greyed; only the juice component shows the
		// disabled look and the tooltip drops its add hint.
		root.GetComponentInChildren<Button>().interactable = true;
		if (greyOut) {
			root.GetComponentInChildren<AltButtonJuice2>().Disable();
		}
		else {
			root.GetComponentInChildren<AltButtonJuice2>().UnDisable();
		}
		root.GetComponentInChildren<ToolTippableUI>().aButton = greyOut ? "" : "add";
	}

	public void Refresh(bool itemsChanged){
		GummyCell();
		
		// One deposit cell per deposited slot, which RenderDepositCell pairs with the requirement
		// at the same index.
		deposit_lbh.FillList(deposit.depositedItems.itms.Count);
		RenderDuplicateCell();
		inventoryRenderer.Refresh(deposit.RequiresGummies());
		if (deposit.RequirementsHaveBeenDeposited()) {
			// Ready is enabled only once the deposit reports all requirements deposited.
			submitBtn.UnDisable();
		} else {
			submitBtn.Disable();
		}
		if (itemsChanged) {
			deposit.RefreshStack();
		}
	}

	public static bool HasMeragableItems(InventoryContainer to) {
		// Compares every pair of distinct slots and returns true at the first pair sharing a
		// template; an empty container returns false.
		for (int i = 0; i < to.itms.Count; i++) {
			CollectableItem c = to.itms[i].template;
			for (int j = 0; j < to.itms.Count; j++) {
				if (j != i) {
					if (c == to.itms[j].template) {
						return true;
					}
				}
			}
		}
		return false;
	}
    
	// returns true if the transfer is good. 
	public static bool TryTransfer(InventoryCell cell, InventoryContainer to) {
		// Gummies sent to the player inventory go entirely onto the gummy cell's counter instead
		// of into a slot. Gummies sent anywhere else take the normal path below.
		if (cell.template == FullItemLibrary.Get().GetItem("gummiesitem")) {
			Debug.Log("<color=green>GUMMIES</color>");
			if (to.isPlayerInventory) {
				NewInventoryRenderer.GummyCell().amt += cell.amt;
				NewInventoryRenderer.GummyCell();
				cell.FullyDeplete();
				return true;
			}
		}
		// cell is consumable, so check it'll fit inside the inventory
		if (!cell.IsEmpty()) {
			CollectableItem template = cell.template;
			int amt = cell.amt;

			if (!template.canBeTransferedToOtherInventory) {
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init_CenterOfScreen("Item cannot be moved!", false, -1);
				return false;
			}
			else if (to.CanAcceptItem(template, amt)) {
				cell.FullyDeplete();
				to.Add(template, amt, false);
                UI_FloatingItemDescriber.CloseIfInstanced();

				return true;
			}
			else {
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init_CenterOfScreen("no space!", false, -1);
			}
		}
		return false;
	}

	public static void TryTransfer_Limited(InventoryCell cell, InventoryContainer to) {
		// Pours the cell into each deposit slot in turn, as far as each slot's cap allows.
		// Example: a slot capped at 5 holding 2, fed 10 of that item, takes 3 and leaves 7 in the
		// cell for later slots.
		for (int i = 0; i < to.itms.Count; i++) {
			if (!cell.IsEmpty()) {
				int canDrop = GetMaximumOfItemICanDropOnThis(cell, to.itms[i]);
				Debug.Log(canDrop);
				if (canDrop != 0) {
					
					cell.ConsumeAmt(canDrop);
					to.itms[i].amt += canDrop;
					// A slot that received items takes its limit item as template.
					to.itms[i].template = to.itms[i].quickLimitItem;
				}
			}
		}
	}
    
	/// <summary>
	/// Pulls every non-empty stack of the cell's template out of the container into one new cell,
	/// emptying those stacks. Example: stacks of 4 and 6 give a cell of 10. The new cell is
	/// returned and not added back to the container.
	/// </summary>
	public static InventoryCell CondenceToCell(InventoryCell cell, InventoryContainer to) {
		// a new cell, which will end up recording how many items would be in this cell if we do a condence
		InventoryCell condenceResult =  new InventoryCell();
		condenceResult.template = cell.template;
		
		// now, go through each cell, checking if the template is what we want
		for (int i = 0; i < to.itms.Count; i++) {
			InventoryCell co = to.itms[i];
			if (!co.IsEmpty()) {
				if (co.template == condenceResult.template) {
					condenceResult.AddAmount(co.amt);
					co.FullyDeplete();
				}
			}
		}
		return condenceResult;
	}

	public void ClickedOnDepositCell(int index, Transform root){
		InventoryCell c = deposit.depositedItems.itms[index];
		// Caps the slot to its requirement first, then tries to send the whole slot back to the
		// player. A failed transfer leaves the slot as it was, and Refresh runs either way.
		c.Limit(deposit.depositRequirements.items[index]);
        // if this returns true, the transfer was completed, and we can delete the item
		TryTransfer(c, InventoryManager.PlayerInv());
		Refresh(true);
	}

	public void SelectedDepositCell(int index, Transform root) {
		ItemLibrary.ItemAndAmount itm = deposit.depositRequirements.items[index];
		CollectableItem c = itm.itm;
        // The describer shows the required item for this index rather than what is deposited, so
        // empty slots still describe what they need.
        ManagerSingleton<UIManager>.I().GetPanel<UI_FloatingItemDescriber>(null).Position(root.GetComponentInChildren<AltButtonJuice2>().transform).Mode_None().DescribeThis(c);
	}

	public void DeselectedDepositCell(int index, Transform root) {
		UI_FloatingItemDescriber.CloseIfInstanced();
	}

	public override void OnPanelIsClosing(){
		UI_FloatingItemDescriber.CloseIfInstanced();
		// Restores the hand item from the selected hotbar slot, since the window may have changed
		// the player's inventory.
		ManagerSingleton<InventoryManager>.I().RefreshHeldItem(ManagerSingleton<InventoryManager>.I().SelectedHotbarItem());
	}

	public void OnDestroy() {
        // Going through the setter, this also clears startCell and records the frame.
        heldCell = null;
    }

    void LimitDepositItems() {
        for (int j = 0; j < deposit.depositedItems.itms.Count; j++) {
            // Requires at least as many requirement entries as deposited slots, since each slot j
            // reads requirement j.
            deposit.depositedItems.itms[j].Limit(deposit.depositRequirements.items[j]);
        }
    }

    public void ClickedOnInventoryCell(int index, Transform root){
		InventoryCell c = InventoryManager.PlayerInv().GetContents(index);
		if (c == null) {
			c = NewInventoryRenderer.GummyCell();
		}
		// Caps go on first so that TryTransfer_Limited sees each slot's limit item and amount.
		LimitDepositItems();
		TryTransfer_Limited(c, deposit.depositedItems);

		
		Refresh(true);
	}

	public static void ClickedOnCell_Pickup(InventoryCell c) {
		if (!c.IsEmpty()) {
			// A full pickup holds the cell object itself, so heldCell and startCell are the same
			// object until a drop.
			heldCell = c;
			startCell = c;
            UI_FloatingItemDescriber.CloseIfInstanced();
		}
	}

	public static void ClickedOnCell_PickupHalf(InventoryCell c) {
		if (!c.IsEmpty()) {
			// The held stack is the split-off half, and the origin cell stays as startCell for
			// CancelItemMove.
			heldCell = c.SplitInHalf();
			startCell = c;
            UI_FloatingItemDescriber.CloseIfInstanced();
		}
	}

	public static void ClickedOnCell_Merge(InventoryCell c) {

		// Moves as much of the held stack as the target allows. Example: holding 4 onto a slot
		// capped at 10 with 8 in it moves 2 and keeps 2 held.
		int amt = GetMaximumOfItemICanDropOnThis(c);
		c.amt += amt;
		heldCell.amt -= amt;
		if (heldCell.amt <= (0)) {
			heldCell = null;
		}
	}
    
	public static void ClickedOnCell_MergeOne(InventoryCell c) {
		// Adds one with no cap check.
		c.AddAmount(1);
		heldCell.amt -= 1;
		if (heldCell.amt <= (0)) {
			heldCell = null;
		}
	}

	static int GetMaximumOfItemICanDropOnThis(InventoryCell dropThis, InventoryCell onThis) {
		// check we are not in the case where we are dropping on an illegal spot, wrong template or something
		if (onThis.quickLimitItem != null && onThis.quickLimitItem != dropThis.template) {
			return 0;
		}
        
		int amt = dropThis.amt;
		if (onThis.HasQuantityLimit()) {
			// Without a quantity limit the whole held amount fits; with one, it is capped to the
			// room left, quickLimitAmt minus the current amount.
			if (amt + onThis.amt > onThis.quickLimitAmt) {
				amt = onThis.quickLimitAmt - onThis.amt;
			}
		}
		return amt;
	}

	static int GetMaximumOfItemICanDropOnThis(InventoryCell c) {
		return GetMaximumOfItemICanDropOnThis(heldCell, c);
	}

	public static void ClickedOnCell_Swap(InventoryCell c) {
		// Dropping the held cell back on itself just releases it.
		if (c == heldCell) {
			heldCell = null;
			return;
		}
        
		int amt = GetMaximumOfItemICanDropOnThis(c);
        
		// Capped slots take the held template and the capped amount instead of swapping.
		if (c.HasQuantityLimit()) {
			c.template = heldCell.template;
			c.amt += amt;
			heldCell.amt -= amt;
			if (heldCell.amt == (0)) {
				heldCell = null;
			}

		}
		else {
			if (c == null || c.IsEmpty()) {
				ManagerSingleton<InventoryManager>.I().TransferContents(heldCell, c); // transfer the held cell into the destination cell.
				heldCell = null; // get rid of the held item
			}
			else {
				// c is not empty, we wana just switch.
				InventoryCell holder = new InventoryCell(c);
				ManagerSingleton<InventoryManager>.I().TransferContents(heldCell, c);

				if (heldCell == startCell) {
					heldCell.amt = 0;
				}
				heldCell = holder;
			}
		}
	}

	public static void ClickedOnCell_SwapOne(InventoryCell c) {
		if (c.HasQuantityLimit()) {
			c.template = heldCell.template;
			c.amt += 1;
			heldCell.amt -= 1;
			if (heldCell.amt == (0)) {
				heldCell = null;
			}

		}
		else {
			// An uncapped target gets a one-item cell built from the held template while the held
			// stack loses one.
			InventoryCell dropCell = new InventoryCell();
			dropCell.amt = 1;
			dropCell.template = heldCell.template;
			heldCell.ConsumeOne();
			ManagerSingleton<InventoryManager>.I().TransferContents(dropCell, c); // transfer the held cell into the destination cell.
		}
	}

    // can drop on one cell
	public static void ClickedOnCell_Drop(InventoryCell c) {
		
		// if the cell does not contain items acceptable for this place...
		if (!c.CanContentsTransfer(heldCell)) {
			// Refuses drops the target cannot take and shows the wrong-item tip.
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init(UI_ErrorTip.wrongItem.ToString(), -1, false, true);
			return;
		}
		bool doMerge = false;
        // if we are dropping the item on a cell with the same item
		if (c != heldCell && !c.IsEmpty() && !heldCell.IsEmpty() && c.template == heldCell.template) {
			doMerge = true;
		}
        // merge the item
		if (doMerge) {
			ClickedOnCell_Merge(c);
		}
        // swap out the items in these two cells
		else {
			ClickedOnCell_Swap(c);
            if (UI_FloatingItemDescriber.instance != null) {
                UI_FloatingItemDescriber.instance.DescribeThis(c.template);
            }
        }
	}

    // can drop on one cell
	public static void ClickedOnCell_DropOne(InventoryCell c) {
		// if the cell does not contain items acceptable for this place...
		if (!c.CanContentsTransfer(heldCell)) {
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init("Wrong item!", -1, false, true);
			return;
		}
		bool doMerge = false;
        // if we are dropping the item on a cell with the same item
		if (c != heldCell && !c.IsEmpty() && !heldCell.IsEmpty() && c.template == heldCell.template) {
			doMerge = true;
		}
        // merge the item
		if (doMerge) {
			ClickedOnCell_MergeOne(c);
        }
        // swap out the items in these two cells
        else {
			// Dropping one onto the cell it came from detaches the held stack and empties the
			// source, so the single item can go back into it.
			if (c == heldCell) {
				heldCell = new InventoryCell(c);
				c.FullyDeplete();

			}
			// The single item lands only on an empty cell; an occupied cell of another item is
			// left alone.
			if (c.IsEmpty()) {
				ClickedOnCell_SwapOne(c);
                if (UI_FloatingItemDescriber.instance != null) {
                    UI_FloatingItemDescriber.instance.DescribeThis(c.template);
                }
            }
		}
	}

	public static void ClickedOnCell(InventoryCell c) {
        if (heldCell == null) {
            ClickedOnCell_Pickup(c);
        }
        else {
            ClickedOnCell_Drop(c);
        }
	}
    
    /// <summary>
    /// Second click: with nothing held it picks up half. With more than one held it drops one, and
    /// with exactly one it does a full drop.
    /// </summary>
    public static void CickedOnCell_Stack(InventoryCell c) {
        
		if (heldCell == null) {
			ClickedOnCell_PickupHalf(c);
        }
        else {
			if (heldCell.amt > 1) {
				ClickedOnCell_DropOne(c);
            } else {
			
                ClickedOnCell_Drop(c);
            }
		}
	}

	InventoryCell GummyCell() {
		return NewInventoryRenderer.GummyCell();
	}

	public void RenderDepositCell(int index, Transform root){
		InventoryCell c = deposit.depositedItems.GetContents(index);
		NewInventoryRenderer.RenderCell(c, root, false, "transfer");
		ItemLibrary.ItemAndAmount reqCase = deposit.depositRequirements.items[index];
		UI_LinearMeter lm = root.GetComponentInChildren<UI_LinearMeter>();
		// The meter and label compare the deposited amount with the required amount. Example: 2 of
		// 5 reads "2/5" on a 100-wide backing, and an empty slot shows just "5" on a 40-wide one.
		lm.SetValues(c.IsEmpty() ? 0 : c.amt, reqCase.amount);
        
		var icon = root.Find("btn/icon").GetComponent<Image>();
		// The icon always shows the required item, greyed while the slot is empty.
		icon.sprite = reqCase.itm.Sprite;
		GraphicsLibrary.GreyOut(icon.gameObject, c.IsEmpty());
        icon.enabled = true; // this is to make sure the icon is not switched off.
        GameObject amtBg = root.Find("btn/amt_bg").gameObject;
		amtBg.SetActive(true);
		amtBg.GetComponentInChildren<TMP_Text>().text = c.IsEmpty() ? reqCase.amount.ToString() : c.amt + "/" + reqCase.amount;
		((RectTransform)amtBg.transform).sizeDelta = new Vector2(c.IsEmpty() ? 40 : 100, 40);
		root.GetComponentInChildren<Button>().interactable = true;
		root.GetComponentInChildren<ToolTippableUI>().aButton = c.IsEmpty() ? "" : "take";
	}

	public void RenderDuplicateCell() {

		if (duplicateTile == null) {
			return;
		}
		// The preview tile shows only while a non-empty stack is held.
		if (heldCell == null || heldCell.IsEmpty()) {
			duplicateTile.SetActive(false);
			return;
		}
		// we want to display what this thing will look like on the cursor position.
		
		duplicateTile.SetActive(true);
		var icon = duplicateTile.transform.Find("icon").GetComponent<Image>();
		var txt = duplicateTile.transform.Find("amt_bg/amt").GetComponent<TMP_Text>();
		icon.sprite = heldCell.template.Sprite;
		txt.text = heldCell.amt.ToString() ?? "";

		HelperMonkey.I().SpriteSizeClamped(icon, 70);
	}

	public static bool ClosedOrClosing(){
		// Reports true when there is no window at all.
		if(instance==null){
			return true;
		}
		return instance.closing;
	}

	public static bool IsHeld(bool includeFrameCheck=true) {
		bool simpleHeld = heldCell != null;
		if (includeFrameCheck) {
			// With the frame check it also reports true for the rest of the frame in which
			// heldCell became null.
			return simpleHeld || !simpleHeld && mLastHeldFrame == Time.frameCount;
		} else {
			return simpleHeld;
		}
	}
    
	public static void CancelItemMove(){
		// Assumes something is held. If the origin still holds the same item, the stack merges
		// back there. Otherwise it goes back to the player inventory, and if that is full it stays
		// on the cursor with an error.
		if (startCell != null && startCell.template == heldCell.template) {
			ClickedOnCell_Merge(startCell);
			heldCell = null;
			return;
		}
		
		if (!TryTransfer(heldCell, InventoryManager.PlayerInv())) {
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init_CenterOfScreen("no room, condense items first!", false, 1);
		} else {
			heldCell = null;
		}
	}
	
	void Update() {
		if (opening || closing) {
			return;
		}

		InputController.GetInputObjects(out var conn, out var player);
		if (conn.CancelBtn(player)){
			if(heldCell!=null){
				// Cancel first returns a held stack, and only when nothing is held does it close
				// the window.
				CancelItemMove();
				Refresh(false);
				return;
			} else {
				BeginClose();
			}
		}
		if (duplicateTile == null || !duplicateTile.activeSelf) {
			return;
		}
		// The preview follows the mouse when the mouse is in use with a visible cursor, and
		// otherwise sticks to the selected cell.
		if (conn.UsingMouse() && Cursor.visible){
			UI_Inventory.MatchDuplicateItemToCursor(duplicateTile, canvas);
            return;
        }
        UI_Inventory.MatchDuplicateItemToSelectedCell(duplicateTile);
    }

}
