/*
 * Item picker over the player inventory. Init stores a filter and lists the matching cells.
 * Submitting a cell either commits quantity 1 at once or slides to a quantity chooser whose
 * buttons stay between 1 and the cell's amount. Commit passes the chosen cell and quantity to the
 * action event and closes the panel. disableFilter greys out entries; with showGummyValue set, a
 * price tooltip follows the selection and, while the player shop is open, each submit costs
 * restock energy. Cancel steps back from the quantity chooser to item choice, then closes.
 */
using Rewired;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_FilteredInventoryList:UI_Panel,IRecordInstance{
	public State state;
	public static UI_FilteredInventoryList instance;
	List<InventoryCell> foundCells;
	public delegate void DoThis(InventoryCell cell, int amount);
	[System.NonSerialized] ItemFilterDelegate filter;
	/// <summary>
	/// Invoked by Commit, so a subscriber must exist before any cell is committed.
	/// </summary>
	public event DoThis action;
	/// <summary>
	/// Returning true for an item renders its entry disabled and blocks its submit and price
	/// tooltip.
	/// </summary>
	public event ItemFilterDelegate disableFilter;
	public bool singleItemsOnly;
	bool costIsVisible;
	public void RecordInstance(){
		instance = this;
	}
	/// <summary>
	/// Callbacks are hooked and the cost group is hidden before the list fills. The cost warning
	/// shows only when gummy values are on and the shop is open.
	/// </summary>
	public void Init(ItemFilterDelegate f, string _instructions, string _commitBtnText, bool showGummyValue = false ){
		filter = f;
		renderedItems.renderDelegate += RenderCell;
		renderedItems.submitDelegate += SubmitCell;
		renderedItems.selectDelegate += SelectCell;
		renderedItems.deselectDelegate += DeselectCell;
		showGummyTooltip = showGummyValue;
		costGrp.position = offScreen_cost.position;
		commitBtnText.text = _commitBtnText;
		instructions.SetText(_instructions);
		Refresh();
		plusButton.SetRepeatAction(PlusBtn);
		minusButton.SetRepeatAction(MinusBtn);
		costWarning.SetActive(showGummyValue && PlayerShopManager.I().shopIsOpen);
	}
	public void Commit(){
		action(chosenCell, quantity);
		BeginClose();
	}
	/// <summary>
	/// The price tooltip only appears for entries that are not blocked.
	/// </summary>
	void SelectCell(int index, Transform root){
		var blocked = disableFilter != null && disableFilter(foundCells[index].template);
		if(showGummyTooltip && !blocked){
			GummyTooltipUpdate(index, root);
		}
	}
	void DeselectCell(int index, Transform root){
		var blocked = disableFilter != null && disableFilter(foundCells[index].template);
		if(showGummyTooltip && !blocked){
			costGrp.position = offScreen_cost.position;
		}
	}
	bool showGummyTooltip;
	void RenderCell(int index, Transform root){
		var cell = foundCells[index];

		root.GetComponentInChildren<ToolTippableUI>().aButton = UI_Processor.addTooltip.ToString();
		// Blocked entries are still listed; SubmitCell rejects them through IsDisabled.
		if(disableFilter != null && disableFilter(cell.template)){
			root.GetComponentInChildren<AltButtonJuice2>().Disable();
		}else{
			root.GetComponentInChildren<AltButtonJuice2>().UnDisable();
		}

		root.Find("btn/img").GetComponent<Image>().sprite = cell.template.sprite;
		root.Find("quant/txt").GetComponent<TMP_Text>().text = cell.amt.ToString();
	}
	/// <summary>
	/// Order matters: the disabled check comes first, then the energy check and charge, then the
	/// choice of cell.
	/// </summary>
	void SubmitCell(int index, Transform root){
		if(root.GetComponentInChildren<AltButtonJuice2>().IsDisabled()){
			return;
		}
		if(showGummyTooltip && PlayerShopManager.I().shopIsOpen){
			// With too little energy, a tip is shown and the submit aborts without any charge.
			if(InventoryManager.instance.currentPlayerEnergy < PlayerShopLibrary.Get().restockEnergy){
				UIManager.instance.GetPanel<UI_ErrorTip>().Init(UI_ErrorTip.notEnoughEnergy.ToString());
				return;
			}
			// A failure to show the energy display is only logged; the charge below still happens.
			try{
				UI_PlacerDoodad.instance.ShowEnergy();
			}catch{
				Debug.LogError("couldn't display energy");
			}
			InventoryManager.instance.SetEnergyByDelta(-PlayerShopLibrary.Get().restockEnergy);
		}
		chosenCell = foundCells[index];
		if(singleItemsOnly){
			quantity = 1;
			Commit();
			return;
		}
		EnterState(State.chooseQuantity);
	}
	/// <summary>
	/// Re-entering the current state does nothing. The time is recorded so that Update ignores
	/// cancel for 0.5 s during the slide.
	/// </summary>
	void EnterState(State s){
		if(state == s){ return; }
		state = s;
		lastUISlideTime = Time.unscaledTime;
		switch(state){
			case State.chooseItem:
				UIManager.instance.SlideSection(cellsGrp, offScreen, onScreen_cells, true);
				UIManager.instance.SlideSection(quantityGrp, quantityGrp, offScreen, false);
				Refresh();
				break;
			case State.chooseQuantity:
				UIManager.instance.SlideSection(cellsGrp, cellsGrp, offScreen, false);
				UIManager.instance.SlideSection(quantityGrp, offScreen, onScreen_quantity, true);
				// Quantity resets to 1 each time the chooser opens.
				quantity = 1;
				chosenItemSprite.sprite = chosenCell.template.sprite;
				chosenItemText.text = chosenCell.template.DisplayName(false);
				Refresh();
				break;
		}
	}
	void Refresh(){
		switch(state){
			case State.chooseItem:
				// The inventory is re-queried on every refresh, so amounts reflect items consumed
				// since the last one.
				foundCells = InventoryManager.instance.playerInventory.GetFilteredCells(filter);
				renderedItems.FillList(foundCells.Count);
				break;
			case State.chooseQuantity:
				RenderQuantity();
				UpdatePlusMinusButtons();
				break;
		}
	}


	void RenderQuantity(){
		var q = quantity;
		var maxQ = chosenCell.amt;
		// For example, quantity 3 of a cell holding 7 reads "3 / 7".
		quantityText.text = "[x] / [y]".Replace("[x]",q.ToString()).Replace("[y]",maxQ.ToString());
		quantityMeter.SetValues(q, maxQ);
	}
	void UpdatePlusMinusButtons(){
		// The valid range is 1 to the cell amount; with an amount of 1, both buttons are disabled.
		var canPlus = quantity < chosenCell.amt;
		var canMinus = quantity > 1;
		if(canPlus){
			plusButton.UnDisable();
		}else{
			plusButton.Disable();
		}
		if(canMinus){
			minusButton.UnDisable();
		}else{
			minusButton.Disable();
		}
	}

	/// <summary>
	/// Returns false and opens nothing when the filter matches no cell.
	/// </summary>
	public static bool LaunchIfFilterHasResults(ItemFilterDelegate f, string _instructions, string _commitBtnText){
		if(!FilterHasResults(f)){
			return false;
		}
		UIManager.instance.GetPanel<UI_FilteredInventoryList>().Init(f, _instructions, _commitBtnText);
		return true;
	}

	public static bool FilterHasResults(ItemFilterDelegate f){
		var foundCells = InventoryManager.instance.playerInventory.GetFilteredCells(f);
		// A null or empty result both count as no results.
		if(foundCells == null || foundCells.Count == 0){
			return false;
		}
		return true;
	}

	InventoryCell chosenCell;
	int quantity;

	/// <summary>
	/// The disabled check also stops the repeat action from going past the range.
	/// </summary>
	public void PlusBtn(){
		if(plusButton.IsDisabled()){
			return;
		}
		++quantity;
		Refresh();
	}
	public void MinusBtn(){
		if(minusButton.IsDisabled()){
			return;
		}
		--quantity;
		Refresh();
	}

	public enum State{
		chooseItem,
		chooseQuantity,
	}

	public RectTransform quantityGrp;
	public RectTransform cellsGrp;
	public RectTransform costGrp;
	public RectTransform onScreen_quantity;
	public RectTransform onScreen_cells;
	public RectTransform onScreen_cost;
	public RectTransform offScreen_cost;
	public RectTransform offScreen;
	public ListBehaviourHandler renderedItems;
	public AltButtonJuice2 plusButton;
	public AltButtonJuice2 minusButton;
	public TMP_Text quantityText;
	public UI_LinearMeter quantityMeter;
	public Image chosenItemSprite;
	public TMP_Text chosenItemText;
	public TMP_Text commitBtnText;
	public ContainedText instructions;
	public GameObject costWarning;
	StayOnScreenElement mSos;

	private void Awake()
    {
		mSos = GetComponent<StayOnScreenElement>();
    }
    void GummyTooltipUpdate(int index, Transform root){
		// Moves the cost box near the selected entry and shows the item's shop base price.
		mSos.UpdatePositionUICam(root.position);
		( costGrp.Find("gummyCost/txt").GetComponent<TMP_Text>() ).text = 
		PlayerShopManager.I().ShopBasePrice(foundCells[index].template)
		.ToString();
		var line = costGrp.Find("line").GetComponent<RectTransform>();
		line.position = root.position;
		// The connector line points from the box's anchored position toward the entry, flattened
		// to z 0, and uses forward as its up vector.
		var dir = (Vector3)(line.anchoredPosition - mSos.sizeRectTr.anchoredPosition);
		dir.z = 0;
		var targetRotation = Quaternion.LookRotation(dir.normalized, Vector3.forward);
		line.localRotation = targetRotation;
    }

	float lastUISlideTime;
	private void Update()
    {
        if(closing || opening) {
			return;
		}
		// Cancel is ignored for 0.5 s after a section slide.
		if(Time.unscaledTime - lastUISlideTime <= 0.5f) { return; }
        InputController.GetInputObjects(out var im, out var pl);
		if(im.CancelBtn(pl)){
			switch(state){
				case State.chooseItem:
					BeginClose();
					break;
				case State.chooseQuantity:
					EnterState(State.chooseItem);
					break;
			}
		}
    }
}
