/*
 * Runs the printer panel, where the player spends nurnies to print an ooblet figurine or a
 * trinket. Init builds the species list, takes a common, unusual and gleamy preview for each
 * species into three arrays that share its index, and hooks the two list handlers and the tab bar
 * to the render, select and submit callbacks. Refresh shows the list for the current tab and the
 * nurny count against that tab's price. A submit checks the price and opens a confirmation dialog,
 * and the dialog's action then starts the scene's ThreeDeePrinter.
 */
using Rewired;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Figurines cost 5 nurnies and trinkets cost 100; these numbers are written out separately in
/// Refresh, in the submit checks and in the dialog text.
/// </summary>
public class UI_Printer : UI_Panel, IRecordInstance
{

	public static UI_Printer instance;
	public ListBehaviourHandler lbh, lbh_other;
	List<CollectableItem> unlockedTrinkets;
	/// <summary>
	/// Holds the selected tab index: 0 is figurines and 1 is trinkets.
	/// </summary>
	public int panelState;
	public CustomScrollbar scrollbar; 

	List<OobletSpecies> allOobletTypes;
	/// <summary>
	/// These arrays run parallel to allOobletTypes, so row i of the figurine list draws
	/// gleamies[i], commons[i] and unusuals[i].
	/// </summary>
	OobletStats[] gleamies, commons, unusuals;
	/// <summary>
	/// Holds the highlighted variation only when it has been researched, and is null otherwise.
	/// </summary>
	OobletStats chosenOoblet;
	public RenderUIMesh chosenOobletHk;
	public RenderUIMesh nurnyMesh;
	public UI_Tabs tabs;

	public static TextObject figurinesTab;
	public static TextObject trinketsTab;
	public static TextObject needsNurnies;
	public static TextObject printTooltip;
	public static TextObject needNurniesWarning;
	public static TextObject printConfirmation_trinket;
	public static TextObject printConfirmation_figurine;
	public static TextObject oobletNotScannedError;
	/// <summary>
	/// Stored before the nurny check so that PrintItem can read it later, when the confirmation
	/// dialog fires.
	/// </summary>
	CollectableItem itmToPrint;


	public void RecordInstance()
    {
		instance = this;
    }

	EventSystem es;
	public SimpleScroller2 scroll;
	public GameObject noNurnies;
	public GameObject nurniesQuantity;

	void Update()
	{
		// Redraws every preview of every row on each frame while the figurine list is visible.
		// This runs before the opening/closing guard, so the previews keep drawing during the
		// panel's transitions.
		for (int i = 0; i < allOobletTypes.Count; i++)
        {
			if (lbh.gameObject.activeInHierarchy)
			{
				Transform owner;
				// Each row has a child named after each rarity, and each of those has an "hk"
				// anchor that the preview is drawn into.
				owner = lbh.uiList.items[i].transform.Find("gleamy/hk");
				gleamies[i].UIOoblet(3, false, true, false).BeDrawn(owner);
				owner = lbh.uiList.items[i].transform.Find("common/hk");
				commons[i].UIOoblet(3, false, true, false).BeDrawn(owner);
				owner = lbh.uiList.items[i].transform.Find("unusual/hk");
				unusuals[i].UIOoblet(3, false, true, false).BeDrawn(owner);
			}
		}
		
		if (closing || opening)
			return; 
		InputController.GetInputObjects(out InputController con, out Rewired.Player p);
		// Cancel returns the game to its normal state and snaps the camera back before the panel
		// closes.
		if (con.CancelBtn(p))
        {
			ServiceSingleton<GameManager>.I().GoToNormalState();
			CameraLerp.InstantDefault();
			this.BeginClose();
			return;
		}

	}

	void Refresh()
	{
		ListBehaviourHandler activeLBH = null;
		// Both list containers are hidden first so that only the one for the current tab ends up
		// visible.
		lbh.transform.parent.gameObject.SetActive(false);
		lbh_other.transform.parent.gameObject.SetActive(false);
		switch (panelState)
		{
			case 0:
				activeLBH = lbh;
				activeLBH.transform.parent.gameObject.SetActive(true);
				activeLBH.FillList(allOobletTypes.Count);
				break;
			case 1:
				activeLBH = lbh_other;
				activeLBH.transform.parent.gameObject.SetActive(true);
				activeLBH.FillList(unlockedTrinkets.Count);
				break;				
		}
		// Expects panelState to be 0 or 1, because only those two cases set activeLBH.
		scrollbar.simpleScroller2 = activeLBH.transform.parent.GetComponent<SimpleScroller2>();

		bool hasNurnies = InventoryManager.PlayerInv().HasItem(ItemLibrary.Get().nurny, 1);
		noNurnies.SetActive(!hasNurnies);
		nurniesQuantity.SetActive(hasNurnies);
		if (hasNurnies)
		{
			// The nurny icon mesh is built only once and is cleared when the player has no
			// nurnies.
			if (!nurnyMesh.IsRendered())
				nurnyMesh.Render(ItemLibrary.Get().nurny.mesh, GraphicsLibrary.Get().biggerSwatch);
			// The label reads owned/price; for example, 12 nurnies on the figurine tab gives
			// "12/5".
			string cost = "/";
			switch (panelState)
			{
				case 0:
					cost += 5.ToString();
					break;
				case 1:
					cost += 100.ToString();
					break;
			}
			nurniesQuantity.GetComponentInChildren<TMP_Text>().text = InventoryManager.PlayerInv().NumberOfThisItem(ItemLibrary.Get().nurny).ToString() + cost;
		}
		else
		{
			nurnyMesh.End();
		}
	}

	internal static void CloseIfInstanced()
	{
		if (instance != null)
        {
			// The check stops a panel that is already closing from being closed a second time.
			if (!instance.closing)
            {
				instance.BeginClose();
            }
        }
	}

	public static void LocalizeStrings()
	{
		UI_Printer.figurinesTab = TextObject.Create("UI_Printer/figTab", "figurines", "");
		UI_Printer.trinketsTab = TextObject.Create("UI_Printer/trinketTab", "trinkets", "");
		UI_Printer.needsNurnies = TextObject.Create("UI_Printer/needsNurnies", "needs nurnies", "");
		UI_Printer.printTooltip = TextObject.Create("UI_Printer/printTooltip", "print", "");
		UI_Printer.needNurniesWarning = TextObject.Create("UI_Printer/needsNurniesWarning", "This item requires {0} nurnies", "");
		UI_Printer.printConfirmation_trinket = TextObject.Create("UI_Printer/printConfirmation_trinket", "Print {0} for {1} nurnies?", "");
		UI_Printer.printConfirmation_figurine = TextObject.Create("UI_Printer/printConfirmation_figurine", "Print {0} figurine for {1} nurnies?", "");
		UI_Printer.oobletNotScannedError = TextObject.Create("UI_Printer/oobletNotScannedError", "This ooblet has not been scanned.", "");
	}
	public static List<OobletSpecies> SortOobletTypes(List<OobletSpecies> src)
	{
		// Species researched at any rarity sort first (0 before 1), and each group is then ordered
		// by biome value.
		return src.OrderBy(x => ScannedValue(x)).ThenBy(x => UI_G_Almanac_OobletList.GetBiomeValue(OobletLibrary.Get().GetOobletType(x))).ToList();
	}

	private static object ScannedValue(OobletSpecies x)
	{
		return WorldManager.ResearchOoblet.OobletHasBeenResearched_AnyRarity(x) ? 0 : 1;
	}
		

	public void Init()
	{
		allOobletTypes = OobletLibrary.Get().AppropriateOoblets();
		// The bee is removed after sorting and before the arrays are sized, so every index stays
		// aligned with allOobletTypes.
		allOobletTypes = SortOobletTypes(allOobletTypes);
        if (!Stats.LoggedOoblet.OobletWasSeen(OobletSpecies.bee))
        {
			allOobletTypes.Remove(OobletSpecies.bee);
        }
		FetchUnlockedTrinkets();
		this.gleamies = new OobletStats[this.allOobletTypes.Count];
		this.commons = new OobletStats[this.allOobletTypes.Count];
		this.unusuals = new OobletStats[this.allOobletTypes.Count];
		for (int i = 0; i < this.gleamies.Length; i++)
		{
			// The preview helpers are ordered 0 common, 1 unusual, 2 gleamy.
			OobletStats[] variationPreviewHelpers = OobletLibrary.Get().GetOobletType(this.allOobletTypes[i]).GetVariationPreviewHelpers();
			this.gleamies[i] = variationPreviewHelpers[2];
			this.commons[i] = variationPreviewHelpers[0];
			this.unusuals[i] = variationPreviewHelpers[1];
		}

		// Each call adds these handlers again, so a second Init would make every callback fire
		// twice.
		this.lbh.renderDelegate += this.RenderOoblet;
		this.lbh.selectDelegate += this.SelectOoblet;
		this.lbh.FillList(allOobletTypes.Count);

		this.lbh_other.renderDelegate += this.RenderOther;
		this.lbh_other.submitDelegate += this.SubmitOther;
		this.lbh_other.FillList(unlockedTrinkets.Count);

		tabs.tabChanged += ChangedTab;
		tabs.Fill(new string[] { figurinesTab.ToString(), trinketsTab.ToString() });

		Refresh();
	}

	private void FetchUnlockedTrinkets()
	{
		// Base trinkets are always listed. Unlockable ones are added only when they are in the
		// player's unlocked set, and a null set adds none.
		unlockedTrinkets = new List<CollectableItem>();
		foreach (var trinket in FigurineLibrary.Get().trinkets)
        {
			unlockedTrinkets.Add(trinket);
        }
		foreach (var unlockableTrinket in FigurineLibrary.Get().unlockableTrinkets)
        {
            if (  (InventoryManager.I().unlockedTrinkets != null && InventoryManager.I().unlockedTrinkets.Contains(unlockableTrinket)))
            {
				unlockedTrinkets.Add(unlockableTrinket);
            }
        }
	}

	void ChangedTab(int index, Transform root)
	{
		// The tab index is used directly as panelState.
		this.panelState = index;
		Refresh();
		
	}

	private void SubmitOther(int index, Transform root)
	{
		// you submitted on an OTHER!
		itmToPrint = unlockedTrinkets[index];
		// The confirmation is offered only when the player holds at least 100 nurnies. Otherwise
		// an error tip with that amount is shown.
		if (!InventoryManager.PlayerInv().HasItem(ItemLibrary.Get().nurny, 100))
		{
			UIManager.I().GetPanel<UI_ErrorTip>(null).Init(needNurniesWarning.ToString(100.ToString()), -1, false);
			return;
		}

		UIManager.I().GetPanel<UI_ConfirmationDialog>().Init(printConfirmation_trinket.ToString(new string[]
		{
			GraphicsLibrary.Get().HighlightRichText_Yellow(itmToPrint.DisplayName()),
			GraphicsLibrary.Get().HighlightRichText_Yellow(100.ToString())
		}), 0f, false);
		

		// Printing happens only when the player confirms, through this action.
		UI_ConfirmationDialog.instance.action += PrintItem;

	}
	
	
	void PrintItem()
	{
		FindObjectOfType<ThreeDeePrinter>().BeginPrint(itmToPrint);
	}

	private void RenderOther(int index, Transform root)
	{
		root.GetComponentInChildren<ToolTippableUI>().aButton = printTooltip.ToString();
		var hk = root.GetComponentInChildren<RenderUIMesh>();
		// The mesh is built only when the slot has none yet, so a slot that is already filled
		// keeps its earlier mesh.
		if (hk.GetRendereredMesh() == null)
		{
			hk.Render(GraphicsLibrary.GetCentered(unlockedTrinkets[index].mesh), GraphicsLibrary.Get().maskableUIMaterial);
		}
	}



	/// <summary>
	/// Ignores index and root and works from the EventSystem's currently selected button, whose
	/// name decides the rarity. An unresearched choice clears the large preview.
	/// </summary>
	private void SelectOoblet(int index, Transform root)
	{
		if (es == null)
            es = FindObjectOfType<EventSystem>();
		SelectOoblet(GetOobletByButton(es.currentSelectedGameObject));
		if (chosenOoblet == null)
			chosenOobletHk.End();
		else
			chosenOobletHk.Render(FigurineLibrary.Get().GetFig(chosenOoblet.oobletType.species, chosenOoblet.rarity).mesh, GraphicsLibrary.Get().biggerSwatch);
	}

	private void RenderOoblet(int index, Transform root)
	{
		bool res_com = WorldManager.ResearchOoblet.OobletHasBeenResearched(allOobletTypes[index], OobletSpeciesData.SpeciesVariation.Rarity.common);
		bool res_uni = WorldManager.ResearchOoblet.OobletHasBeenResearched(allOobletTypes[index], OobletSpeciesData.SpeciesVariation.Rarity.unusual);
		bool res_gle = WorldManager.ResearchOoblet.OobletHasBeenResearched(allOobletTypes[index], OobletSpeciesData.SpeciesVariation.Rarity.gleamy);

		bool res_any = res_com || res_uni || res_gle;
		// The species name is shown only if at least one rarity has been researched; otherwise it
		// shows "?".
		root.Find("speciesContainer").GetComponent<ContainedText>().SetText(res_any ? OobletSpeciesData.Get(allOobletTypes[index]).visualName_obj : "?");

		RenderVariation(OobletSpeciesData.SpeciesVariation.Rarity.common ,res_com,root,commons[index]);
		RenderVariation(OobletSpeciesData.SpeciesVariation.Rarity.unusual, res_uni, root, unusuals[index]);
		RenderVariation(OobletSpeciesData.SpeciesVariation.Rarity.gleamy, res_gle, root, gleamies[index]);


	}

	private void RenderVariation(OobletSpeciesData.SpeciesVariation.Rarity rar, bool researched, Transform root, OobletStats oob)
	{
		// The rarity enum's name is also the name of the cell's child, such as "common".
		// Unresearched cells get an empty print tooltip.
		root.Find(rar.ToString()).GetComponent<ToolTippableUI>().aButton = researched ? printTooltip.ToString() : "";
        SetupVisOfOoblet(oob);
		var ownedFig = Stats.Statistics.I().PlayerHasOwnedThis(FigurineLibrary.Get().GetFig(oob.oobletType.species, oob.rarity));
		// The "new" badge marks a variation that has been researched but whose figurine the player
		// has never owned.
		root.Find(rar.ToString()).Find("new").gameObject.SetActive(researched && !ownedFig);
    }

	public OobletStats GetOobletByButton(GameObject btn)
	{

		string s = btn.name;
		// The button's row index picks the species and its name picks the rarity. Any other name
		// returns null.
		int i = lbh.uiList.GetIndexByChild(btn.transform);
        switch (s)
        {
			case "common":
				return new OobletStats[] { commons[i], unusuals[i], gleamies[i] }[0];
			case "unusual":
				return new OobletStats[] { commons[i], unusuals[i], gleamies[i] }[1];
			case "gleamy":
				return new OobletStats[] { commons[i], unusuals[i], gleamies[i] }[2];
		}
		return null;
	}

	private void SelectOoblet(OobletStats ooblet)
	{
		var oobHasRes = WorldManager.ResearchOoblet.OobletHasBeenResearched(ooblet);
		chosenOoblet = oobHasRes ? ooblet : null;
	}

    /// <summary>
    /// Reads chosenOoblet for the dialog text, so the selection must already be set to a researched
    /// variation. Figurines need 5 nurnies.
    /// </summary>
    private void SubmitOoblet(GameObject btn)
    {
		if (!WorldManager.ResearchOoblet.OobletHasBeenResearched(GetOobletByButton(btn)))
		{
			UIManager.I().GetPanel<UI_ErrorTip>().Init(oobletNotScannedError.ToString(), -1, false);
			return;
		}
		else if(!InventoryManager.PlayerInv().HasItem(ItemLibrary.Get().nurny, 5))
        {
			UIManager.I().GetPanel<UI_ErrorTip>().Init(needNurniesWarning.ToString(5.ToString()), -1, false);
			return;
		}

		UIManager.I().GetPanel<UI_ConfirmationDialog>().Init(printConfirmation_figurine.ToString(new string[]
		{
			GraphicsLibrary.Get().HighlightRichText_Yellow(chosenOoblet.oobletType.visualName_obj),
			GraphicsLibrary.Get().HighlightRichText_Yellow(5.ToString())
		}), 0f, false);

		UI_ConfirmationDialog.instance.action += PrintOoblet;

	}


	void PrintOoblet()
	{
		FindObjectOfType<ThreeDeePrinter>().BeginPrint(chosenOoblet.oobletType.species, chosenOoblet.rarity);
	}

	private void SetupVisOfOoblet(OobletStats oob)
	{

		bool targetRarity = false;
		Stats.LoggedOoblet lo = Stats.Statistics.I().GetLoggedOoblet(oob.oobletType.species);
        if (lo != null)
        {
			targetRarity = lo.RarityHasOwned(oob);
        }

		

		// Unresearched variations are frozen with the printer's greyed-out material.
		if (WorldManager.ResearchOoblet.OobletHasBeenResearched(oob))
		{
			oob.UIOoblet(3, false, true, false).TryFreeze();
		}
		else
		{
			oob.UIOoblet(3, false, true, false).TryFreeze(true, GraphicsLibrary.Get().greyedOutOobletMat_printer);
		}
	}

}
