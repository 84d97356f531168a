/*
 * Panel for filling a figurine display, with one list entry per species slot drawn over its slot
 * in the world every frame. Selecting an occupied slot removes its figurine. Selecting an empty
 * one opens UI_FilteredInventoryList limited to figurines, with entries that don't fit the slot
 * greyed out, and SubmitFigurine places the chosen one. Init must run before Update, since
 * PositionGrps reads figurineGroup. Closing shows the player again, returns the game to its normal
 * state and snaps the camera back.
 */
using UnityEngine;
using NewCancel;
using Rewired;
using UnityEngine.UI;

public class UI_FigurineGroup : UI_Panel, IRecordInstance {
	/// <summary>
	/// Index of the slot last submitted, -1 until one is chosen. The filter and submit callbacks
	/// read it later, after the inventory list has opened.
	/// </summary>
	private int selectedHook = -1;
	public static UI_FigurineGroup instance;
	public Canvas canvas;
	CanvasScaler canvasScaler;
	public ContainedText header;
	public ListBehaviourHandler hooks;
	FigurineGroup figurineGroup;
	FigurineLibrary.FigurineGroupList groupList;
	public Vector3 offset;
	static TextObject nothingToPutHere;
	static TextObject addAFigurineHeader;

	public void RecordInstance() {
		instance = this;
	}

    private void Awake()
    {
		canvasScaler = gameObject.GetComponent<CanvasScaler>();
    }

    public static void LocalizeStrings() {
		nothingToPutHere = TextObject.QuickObj("You have nothing to put here!", "UI_Misc", 20);
		addAFigurineHeader = TextObject.QuickObj("Add a figurine to this spot!", "UI_Misc", 20);
	}

	/// <summary>
	/// Hides the player while the panel is open and hooks the list callbacks before the first
	/// Refresh fills the list.
	/// </summary>
	internal void Init(FigurineGroup figurineGroup, FigurineLibrary.FigurineGroupList group) {
		this.figurineGroup = figurineGroup;
		groupList = group;

		Player.instance.BeVisible(false);

		hooks.submitDelegate += SelectHook;
		hooks.renderDelegate += RenderHook;
		hooks.rightClickDelegate += OpenInfo;
		hooks.xButtonDelegate += OpenInfo;
		header.SetText(figurineGroup.figurineGroup_obj);
		Refresh();
	}

	/// <summary>
	/// Opens the info panel for the figurine in this slot; empty slots do nothing. Bound to both
	/// right click and the X button.
	/// </summary>
	private void OpenInfo(int index, Transform root) {
		var itm = HelperMonkey.SafeFetch(index, figurineGroup.groupStatus.inSlots);
		if(itm == null) {
			return;
		}
		UIManager.instance.GetPanel<UI_OobletInfo>();
		UI_OobletInfo.instance.Go(itm as FigurineItem);
	}

	void Refresh() {
		// One entry per species in the group list, whether or not the slot is filled.
		hooks.FillList(groupList.species.Length);
	}

	void RenderHook(int index, Transform root) {
		// A slot counts as filled when SafeFetch returns an item for its index.
		bool hasFigurine = HelperMonkey.SafeFetch(index, figurineGroup.groupStatus.inSlots) != null;

		OobletSpecies spec = groupList.species[index];
		// The per-species offset moves the name up from the base of -69.6; for example, an offset
		// of 10 places it at -59.6.
		float headerOffset = HelperMonkey.SafeFetch(index, groupList.headerOffsets, 0);
		ContainedText container = root.GetComponentInChildren<ContainedText>();
		string originalTag = OobletSpeciesData.Get(spec).visualName_obj;
		// The species name is shown only if the species was seen or owned, or is already on
		// display; otherwise "?" is shown.
		bool hasSeen = Stats.LoggedOoblet.OobletWasSeen(spec) || Stats.LoggedOoblet.OobletHasOwned(spec) || hasFigurine;
		container.SetText(hasSeen ? originalTag : "?");
		(container.transform as RectTransform).anchoredPosition = new Vector2(0, -69.6f + headerOffset);
		// Exactly one of the add and remove buttons is visible for each slot.
		root.Find("addBtn").gameObject.SetActive(!hasFigurine);
		root.Find("removeBtn").gameObject.SetActive( hasFigurine);

		if(hasFigurine) {
			var tt = root.Find("removeBtn").GetComponentInChildren<ToolTipper>();
			tt.SetBtn1OrMouseClick1(TextObject.Create("UI_General/FigurineGroup_infoTooltip", "info").ToString());
			tt.SetBtn0OrMouseClick0(TextObject.Create("UI_General/FigurineGroup_removeTooltip", "remove").ToString());
		} else {
			root.Find("addBtn").GetComponentInChildren<ToolTipper>().SetBtn0OrMouseClick0(TextObject.Create("UI_General/FigurineGroup_addTooltip", "add").ToString());
		}
	}

	/// <summary>
	/// Filled slot: the figurine is removed, then the world group and the list are refreshed, and
	/// no inventory list opens.
	/// </summary>
	void SelectHook(int index, Transform root) {
		selectedHook = index;
		if(HelperMonkey.SafeFetch(index, figurineGroup.groupStatus.inSlots) != null) {
			figurineGroup.groupStatus.RemoveFigurine(selectedHook);
			figurineGroup.Refresh();
			Refresh();
			return;
		}

		// If the player holds no figurines, a tip is shown instead of an empty list.
		if(!UI_FilteredInventoryList.FilterHasResults(Figurines)) {
            UIManager.instance.GetPanel<UI_ErrorTip>().Init(nothingToPutHere.ToString());
			return;
		}
		UIManager.instance.GetPanel<UI_FilteredInventoryList>();
		// singleItemsOnly makes a single submit commit quantity 1, and disableFilter greys out
		// figurines that don't match selectedHook.
		UI_FilteredInventoryList.instance.action += SubmitFigurine;
		UI_FilteredInventoryList.instance.singleItemsOnly = true;
		UI_FilteredInventoryList.instance.disableFilter += FigurineDoesntMatchHook;
		UI_FilteredInventoryList.instance.Init(Figurines, addAFigurineHeader.ToString(), UI_Processor.addTooltip.ToString());
		Refresh();
    }

    private void SubmitFigurine(InventoryCell cell, int amount)
    {
        // One figurine is taken from the inventory cell before it is placed in the selected slot.
        FigurineItem itm = cell.template as FigurineItem;
        cell.ConsumeOne();
		figurineGroup.FigurineAdded(itm, selectedHook);
		Refresh();
	}

	/// <summary>
	/// Exact type comparison, so subclasses of FigurineItem don't match.
	/// </summary>
	public static bool Figurines(CollectableItem itm) {
		return itm.GetType() == typeof(FigurineItem);
	}

	bool FigurineDoesntMatchHook(CollectableItem itm){
		var figure = itm as FigurineItem;
		return !groupList.FigurineMatchesHook(figure, selectedHook);
	}

    /// <summary>
    /// Positions update every frame, even while opening or closing. Cancel is read only when no
    /// child panel is open.
    /// </summary>
    public void Update()
	{
		PositionGrps();
        if(closing || opening) {
			return;
		}
		if(UI_FilteredInventoryList.instance != null) {
			return;
		}
		if(UI_OobletInfo.instance != null) {
			return;
		}
        InputController.GetInputObjects(out var im, out var pl);
        if(im.CancelBtn(pl))
        {
            BeginClose();
        }
    }

	/// <summary>
	/// Item i follows child i of the group's slots plus the offset rotated by the group's rotation,
	/// projected through the main camera and then kept on screen. This needs at least as many slot
	/// children as list items.
	/// </summary>
	void PositionGrps() {
		for (int i = 0; i < hooks.uiList.items.Length; i++)
        {
			var t = hooks.uiList.items[i].transform;
			var rt = t as RectTransform;
			var anchoredPos = figurineGroup.slots.GetChild(i).position 
			+ figurineGroup.transform.rotation * offset
			;
			var pos = UIManager.instance.mainCamera.WorldToScreenPoint(anchoredPos);
			HelperMonkey.StayOnScreen(canvas, canvasScaler, rt, rt.GetChild(0).transform as RectTransform, 	pos);
		}
	}

	/// <summary>
	/// Undoes Init's player hiding and puts the game state and camera back to their defaults.
	/// </summary>
	public override void OnPanelIsClosing() {
		Player.instance.BeVisible(true);
		ServiceSingleton<GameManager>.I().GoToNormalState();
		CameraLerp.InstantDefault();
	}
}
