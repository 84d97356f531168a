/*
 * Manages one oobcoop furniture tile: which ooblets are assigned to its worker slots, up to three
 * seed stacks, which work bonuses its level grants, and upgrades. Init stores the coop and wires
 * the list handlers' render and submit delegates. Refresh then sizes the coop's ooblet array to
 * its level, refills every list and redraws the stats, and each change made through the panel ends
 * with a Refresh. Picking an ooblet or a seed opens another panel, and that panel's callback
 * writes into the coop at the slot remembered in selectedOobletSlot or selectedSeedSlot. Upgrades
 * open UI_OobCoopUpgrade, whose action runs UpgradeCoop. Each frame, Update draws the ooblets and
 * now and then shows a random work comment.
 */
using System;
using Rewired;
using TileStuff;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_OobCoopUI : UI_Panel, IRecordInstance
{
	public override float fontSizeScale
	{
		get
		{
			return 1.15f;
		}
	}

	public override int panelSizeScale
	{
		get
		{
			return 110;
		}
	}

	public void RecordInstance()
	{
		UI_OobCoopUI.instance = this;
	}

	/// <summary>
	/// Must run before the panel shows text, since these statics are read with ToString throughout.
	/// </summary>
	public static void LocalizeStrings()
	{
		UI_OobCoopUI.noSeeds = TextObject.QuickObj("You don't have any seeds!", "UI_Misc", 20, "");
		UI_OobCoopUI.addSeedsHeader = TextObject.QuickObj("Add some seeds to your oobcoop auto-planter:", "UI_Misc", 20, "");
		UI_OobCoopUI.selectOobletHeader = TextObject.QuickObj("select ooblet", "UI_Misc", 20, "");
		UI_OobCoopUI.oobcoopFullyUpgraded = TextObject.QuickObj("This oobcoop is fully upgraded!", "UI_Misc", 20, "");
		UI_OobCoopUI.youHaventDiscoveredBlueprintYet = TextObject.QuickObj("You haven't discovered this blueprint yet!", "UI_Misc", 20, "");
		UI_OobCoopUI.selectOobletTooltip = TextObject.QuickObj("select ooblet", "UI_Misc", 20, "");
		UI_OobCoopUI.removeOobletTooltip = TextObject.QuickObj("remove ooblet", "UI_Misc", 20, "");
		UI_OobCoopUI.bonusHeader = TextObject.Create("UI_misc/bonusPrefix", "bonus: <voffset=-2.5><size=150%>{0}</size></voffset>", "");
		UI_OobCoopUI.youDontHaveIngredients = TextObject.QuickObj("You don't have the necessary ingredients!", "UI_Misc", 20, "");
		UI_OobCoopUI.upgradeConfirmation = TextObject.QuickObj("upgrade oobcoop to <color=#50fff5>level {0}</color>?", "UI_Misc", 20, "");
	}

	/// <summary>
	/// Must be called before anything else, because Refresh and every handler dereference coop.
	/// upgradeList gets no submit delegate; upgrades start from MenuActionBtn in Update.
	/// </summary>
	public void Init(TileObject_Furniture currentCoop)
	{
		this.upgrades = ItemLibrary.Get().oobcoops;
		this.coop = currentCoop;
		this.oobletList.renderDelegate += this.RenderOoblet;
		this.oobletList.submitDelegate += this.SubmitOoblet;
		this.seedsList.renderDelegate += this.RenderSeedGrp;
		this.seedsList.submitDelegate += this.SubmitSeed;
		this.upgradeList.renderDelegate += this.RenderUpgrade;
		this.Refresh();
	}

	/// <summary>
	/// Returns -1 when there is no coop or no item. Otherwise it returns the 1-based level of the
	/// coop item.
	/// </summary>
	private int GetCurrentCoopLevel()
	{
		if (this.coop == null)
		{
			return -1;
		}
		if (this.coop.item == null)
		{
			return -1;
		}
		return this.coop.item.oobcoopLevel;
	}

	private void Refresh()
	{
		this.coop.RefreshOobcoopBonus(false);
		int currentCoopLevel = this.GetCurrentCoopLevel();
		// There is one ooblet slot per level, so a level 3 coop has 3 slots. The array is resized
		// whenever its length differs from the level, for example right after an upgrade.
		if (this.coop.oobcoop_assignedOoblets == null || this.coop.oobcoop_assignedOoblets.Length != currentCoopLevel)
		{
			this.coop.oobcoop_assignedOoblets = HelperMonkey.ResizeArray<OobletStats>(this.coop.oobcoop_assignedOoblets, currentCoopLevel);
		}
		// Same array reference as the coop's, so writes through ooblets land directly on the coop.
		this.ooblets = this.coop.oobcoop_assignedOoblets;
		this.oobletList.FillList(this.ooblets.Length);
		// commentList has one entry per ooblet slot and is matched by index in RefreshComment.
		this.commentList.FillList(this.ooblets.Length);
		this.upgradeList.FillList(this.upgrades.Length);
		this.seedsList.FillList(3);
		// The seed section is shown only from level 4, matching the planting stat.
		this.seedsLst_rt.transform.parent.gameObject.SetActive(this.GetCurrentCoopLevel() >= 4);
		this.RenderStats();
	}

	private void RenderStats()
	{
		int currentCoopLevel = this.GetCurrentCoopLevel();
		// The bonus is indexed by level, so a level 3 coop gives 20%. It drops to 0 when no ooblet
		// is assigned.
		int bonusPercent = new int[] { -1, 5, 10, 20, 40, 45 }[currentCoopLevel];
		bool hasOoblets = !this.coop.NoOobletsAssigned();
		if (!hasOoblets)
		{
			bonusPercent = 0;
		}
		string text = UI_OobCoopUI.bonusHeader.ToString(bonusPercent.ToString() + "%");
		this.stats_bonus.GetComponent<ContainedText>().SetText(text);
		// Each stat lights up once the level reaches its threshold, from 1 for clearing to 5 for
		// heat, and only while at least one ooblet is assigned.
		this.RenderStat(this.stats_clear, currentCoopLevel >= 1 && hasOoblets);
		this.RenderStat(this.stats_water, currentCoopLevel >= 2 && hasOoblets);
		this.RenderStat(this.stats_harvest, currentCoopLevel >= 3 && hasOoblets);
		this.RenderStat(this.stats_plant, currentCoopLevel >= 4 && hasOoblets);
		this.RenderStat(this.stats_heat, currentCoopLevel >= 5 && hasOoblets);
	}

	private void RenderStat(Transform root, bool toggle)
	{
		GraphicsLibrary.GreyOut(root.gameObject, !toggle, false, false);
		root.Find("check").gameObject.SetActive(toggle);
	}

	private void RenderOoblet(int index, Transform root)
	{
		OobletStats oobletStats = this.ooblets[index];
		bool isEmpty = oobletStats == null;
		root.Find("btn/content").gameObject.SetActive(!isEmpty);
		// An empty slot's A-button tooltip offers select, and a filled slot's offers remove,
		// matching SubmitOoblet.
		root.GetComponentInChildren<ToolTippableUI>().aButton = (isEmpty ? UI_OobCoopUI.selectOobletTooltip.ToString() : UI_OobCoopUI.removeOobletTooltip.ToString());
		if (isEmpty)
		{
			return;
		}
		root.Find("btn/content/oobletName").GetComponent<TMP_Text>().text = oobletStats.NickName;
	}

	private void RenderSeedGrp(int index, Transform root)
	{
		ItemLibrary.ItemAndAmount itemAndAmount = HelperMonkey.SafeFetch<ItemLibrary.ItemAndAmount>(index, this.coop.oobcoop_assignedSeeds);
		// A slot counts as empty when it is missing or its amount is zero. Emptied stacks stay in
		// the array with amount 0.
		bool isEmpty = itemAndAmount == null || !(itemAndAmount.amount > 0);
		root.Find("btn/content/seedSprite").gameObject.SetActive(!isEmpty);
		root.Find("btn/content/seedName").gameObject.SetActive(!isEmpty);
		root.Find("btn/content/amtbg").gameObject.SetActive(!isEmpty);
		if (!isEmpty)
		{
			root.Find("btn/content/seedSprite").GetComponent<Image>().sprite = itemAndAmount.itm.sprite;
			root.Find("btn/content/amtbg/amt").GetComponent<TMP_Text>().text = itemAndAmount.amount.ToString();
			root.Find("btn/content/seedName").GetComponent<TMP_Text>().text = itemAndAmount.itm.DisplayName(false);
		}
	}

	private void SubmitSeed(int index, Transform root)
	{
		ItemLibrary.ItemAndAmount itemAndAmount = HelperMonkey.SafeFetch<ItemLibrary.ItemAndAmount>(index, this.coop.oobcoop_assignedSeeds);
		bool isEmpty = itemAndAmount == null || !(itemAndAmount.amount > 0);
		// The slot is stored first so that SubmitThisSeed, called later by the inventory list,
		// knows where to write.
		this.selectedSeedSlot = index;
		if (!isEmpty)
		{
			this.TryToRemoveSeeds(index);
		}
		else
		{
			// Opens an inventory list filtered to seeds and subscribes SubmitThisSeed to its
			// choice. If the player has no seeds, an error tip shows instead.
			if (!UI_FilteredInventoryList.LaunchIfFilterHasResults(new ItemFilterDelegate(ItemLibrary.ItemIsSeed), UI_OobCoopUI.addSeedsHeader.ToString(), UI_Processor.addTooltip.ToString()))
			{
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(UI_OobCoopUI.noSeeds.ToString(), -1, false, true, true);
			}
			else
			{
				UI_FilteredInventoryList.instance.action += this.SubmitThisSeed;
			}
			this.Refresh();
		}
	}

	private void TryToRemoveSeeds(int index)
	{
		ItemLibrary.ItemAndAmount itemAndAmount = HelperMonkey.SafeFetch<ItemLibrary.ItemAndAmount>(index, this.coop.oobcoop_assignedSeeds);
		// The whole stack returns only if the inventory can take all of it. Otherwise nothing
		// moves and a full-pockets tip shows.
		if (!InventoryManager.PlayerInv().CanAcceptItem(itemAndAmount.itm, itemAndAmount.amount))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(UI_Processor.fullPockets.ToString(), -1, false, true, true);
			return;
		}
		InventoryManager.PlayerInv().Add(itemAndAmount.itm, itemAndAmount.amount, false);
		// The amount is zeroed rather than the entry removed, and RenderSeedGrp treats a zero
		// amount as an empty slot.
		itemAndAmount.amount = 0;
		this.Refresh();
	}

	private void SubmitThisSeed(InventoryCell cell, int amount)
	{
		// Makes sure there are three seed slots before writing to the selected one.
		if (this.coop.oobcoop_assignedSeeds == null || this.coop.oobcoop_assignedSeeds.Length != 3)
		{
			this.coop.oobcoop_assignedSeeds = HelperMonkey.ResizeArray<ItemLibrary.ItemAndAmount>(this.coop.oobcoop_assignedSeeds, 3);
		}
		this.coop.oobcoop_assignedSeeds[this.selectedSeedSlot] = new ItemLibrary.ItemAndAmount(cell.template, amount);
		// Takes the chosen amount out of the player's inventory cell, since it now sits in the
		// coop.
		cell.ConsumeAmt(amount);
		this.Refresh();
	}

	private void RenderUpgrade(int index, Transform root)
	{
		// Upgrade rows are 0-based while coop levels start at 1, so currentRow is the current coop.
		int currentRow = this.GetCurrentCoopLevel() - 1;
		Image background = root.Find("rt").GetComponent<Image>();
		Image coopSprite = root.Find("rt/sprite").GetComponent<Image>();
		coopSprite.sprite = this.upgrades[index].sprite;
		GameObject border = root.Find("rt/border").gameObject;
		// For a level 2 coop, currentRow is 1. Row 0 is past, row 1 is current with a border, row
		// 2 is upgradable, and rows 3 and above are unavailable.
		bool blueprintLocked = !this.BlueprintUnlocked(index);
		bool isCurrent = index == currentRow;
		bool isUpgradable = index == currentRow + 1;
		bool isPast = index < currentRow;
		bool isUnavailable = index > currentRow + 1;
		// If the next blueprint is locked, the upgradable row is shown as unavailable instead.
		if (isUpgradable && blueprintLocked)
		{
			isUpgradable = false;
			isUnavailable = true;
		}
		// Rows beyond the current one are drawn with the shadow material and tinted according to
		// whether they can be upgraded.
		coopSprite.material = ((isPast || isCurrent) ? null : this.shadowShader);
		coopSprite.color = (isUpgradable ? this.spriteShadow_upgrade : (isUnavailable ? this.spriteShadow_unavailable : Color.white));
		background.color = (isUpgradable ? this.upgrade_available : (isCurrent ? Color.white : this.upgrade_default));
		root.Find("rt/lvl").GetComponent<TMP_Text>().text = (index + 1).ToString();
		// The arrow to the next level is hidden on the last row.
		root.Find("arrow").gameObject.SetActive(index != this.upgrades.Length - 1);
		border.SetActive(isCurrent);
	}

	private bool BlueprintUnlocked(int index)
	{
		// oobCoops_recipes is indexed in the same order as the oobcoops items.
		return ItemLibrary.Get().oobCoops_recipes[index].IsUnlocked();
	}

	private void Update()
	{
		if (this.closing || this.opening)
		{
			return;
		}
		// Ignores input while another modal sits above this panel.
		if (ManagerSingleton<UIManager>.I().modalOpen && ManagerSingleton<UIManager>.I().highestModal != this)
		{
			return;
		}
		InputController inputController;
		Rewired.Player player;
		InputController.GetInputObjects(out inputController, out player);
		if (inputController.CancelBtn(player))
		{
			this.BeginClose();
		}
		this.DrawOoblets();
		if (!inputController.MenuActionBtn(player))
		{
			return;
		}
		int currentCoopLevel = this.GetCurrentCoopLevel();
		int currentRow = currentCoopLevel - 1;
		// If the current row is the last coop item, there is nothing to upgrade to.
		if (currentRow == ItemLibrary.Get().oobcoops.Length - 1)
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init_CenterOfScreen(UI_OobCoopUI.oobcoopFullyUpgraded.ToString(), false, -1);
			return;
		}
		if (!this.BlueprintUnlocked(currentRow + 1))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init_CenterOfScreen(UI_OobCoopUI.youHaventDiscoveredBlueprintYet.ToString(), false, -1);
			return;
		}
		// Opens the confirmation with the current row index. UpgradeCoop runs when that panel
		// raises action after a successful Confirm.
		ManagerSingleton<UIManager>.I().GetPanel<UI_OobCoopUpgrade>(null, 0).Init(currentRow);
		UI_OobCoopUpgrade.instance.action += this.UpgradeCoop;
	}

	public override void OnPanelIsDestroyed()
	{
		// Closing this panel also ends the coop interior view.
		UnityEngine.Object.FindObjectOfType<OobCoopInteriorSystem>().EndOobCoop();
	}

	private void UpgradeCoop()
	{
		// The next row index equals the current level, so a level 2 coop gets oobcoops[2], which
		// is the level 3 item. Refresh then resizes the slots.
		int nextIndex = this.GetCurrentCoopLevel() - 1 + 1;
		this.coop.item = ItemLibrary.Get().oobcoops[nextIndex] as PlaceableItem;
		this.Refresh();
	}

	private void DrawOoblets()
	{
		// Does nothing until the list has built one item per ooblet slot.
		if (this.ooblets == null || this.oobletList.uiList.items == null)
		{
			return;
		}
		if (this.ooblets.Length != this.oobletList.uiList.items.Length)
		{
			return;
		}
		int speakingSlot = -1;
		// Every 1.5 to 4 seconds of real time, one random slot is picked to speak. If that slot is
		// empty, no comment shows that round.
		if (Time.unscaledTime > this.refreshCommentTimer)
		{
			speakingSlot = UnityEngine.Random.Range(0, this.oobletList.uiList.items.Length);
			this.refreshCommentTimer = Time.unscaledTime + UnityEngine.Random.Range(1.5f, 4f);
		}
		for (int i = 0; i < this.oobletList.uiList.items.Length; i++)
		{
			// Empty slots have their comment cleared every frame.
			if (this.ooblets[i] == null)
			{
				this.RefreshComment(i, false);
			}
			else
			{
				Transform hook = this.oobletList.uiList.items[i].transform;
				hook = hook.Find("btn/content/oobletHook");
				this.ooblets[i].UIOoblet(0, false, false, false).BeDrawn(hook);
				// On frames with no new pick, filled slots keep their current comments.
				if (speakingSlot != -1)
				{
					if (speakingSlot == i)
					{
						this.RefreshComment(i, true);
					}
					else
					{
						this.RefreshComment(i, false);
					}
				}
			}
		}
	}

	private void RefreshComment(int i, bool enable)
	{
		Transform anchor = this.oobletList.uiList.items[i].transform.Find("btn/content/comment_anchor");
		Component comment = this.commentList.uiList.items[i].transform.Find("comment");
		ContainedText commentText = comment.GetComponent<ContainedText>();
		// Comments live in a separate list, so each one is moved onto its ooblet row's anchor
		// before it is shown.
		comment.transform.position = anchor.position;
		string text = "";
		if (enable)
		{
			TextObject[] workComment = this.ooblets[i].GetWorkComment();
			// Picks one of the ooblet's work comments at random. An empty result hides the comment
			// object.
			text = workComment[UnityEngine.Random.Range(0, workComment.Length)].ToString();
		}
		commentText.gameObject.SetActive(text != "");
		if (text != "")
		{
			commentText.SetText(text);
		}
	}

	private void SubmitOoblet(int index, Transform root)
	{
		// An empty slot opens the ooblet picker with OobCoop_SubmitThisOoblet as its callback. A
		// filled slot removes its ooblet.
		if (this.ooblets[index] == null)
		{
			this.selectedOobletSlot = index;
			ManagerSingleton<UIManager>.I().GetPanel<UI_GenericOobletList>(null, 0).Init(UI_OobCoopUI.selectOobletHeader.ToString(), new Action<OobletStats>(this.OobCoop_SubmitThisOoblet), null, false, true);
		}
		else
		{
			UI_OobCoopUI.TakeOobletOutOfCoopOrProcessor(index, ItemTag.oobcoop, this.coop);
		}
		this.Refresh();
	}

	/// <summary>
	/// Shared by coops and processors. It reads the ooblet from furn's assigned array, clears its
	/// job, and sends it to the entourage if there is room or home otherwise.
	/// </summary>
	public static void TakeOobletOutOfCoopOrProcessor(int index, ItemTag tag, TileObject_Furniture furn)
	{
		bool roomInEntourage = ManagerSingleton<OobletManager>.I().Followbabies_SpaceInEntourage();
		OobletStats oobletStats = furn.oobcoop_assignedOoblets[index];
		UI_OobCoopUI.ClearJobsForThisOoblet(oobletStats);
		oobletStats.status = (roomInEntourage ? OobletStats.Status.following : OobletStats.Status.atHome);
		oobletStats.workScene = SceneTag.notApplicable;
		oobletStats.cached_coop = null;
		// For a coop only that slot is emptied. For a processor the whole assigned array is set to
		// null.
		if (tag != ItemTag.processor)
		{
			if (tag == ItemTag.oobcoop)
			{
				furn.oobcoop_assignedOoblets[index] = null;
			}
		}
		else
		{
			furn.oobcoop_assignedOoblets = null;
		}
		oobletStats.RefreshBehaviour();
	}

	private static void ClearJobsForThisOoblet(OobletStats oobletStats)
	{
		PlayerOoblet.OobletJob job = oobletStats.job;
		if (job != null && job.jobLocation_tile != null)
		{
			// Frees the tile's job reservation before the job is dropped.
			job.jobLocation_tile.oobletJobOnThisTile = null;
		}
		oobletStats.job = null;
	}

	private void OobCoop_SubmitThisOoblet(OobletStats oob)
	{
		// Busy ooblets are ignored and the picker stays open.
		if (UI_Processor.BusyOoblet(oob))
		{
			return;
		}
		oob.status = OobletStats.Status.oobcoop_new;
		// Writes through the array shared with the coop, then refreshes the interior and this
		// panel before closing the picker.
		this.ooblets[this.selectedOobletSlot] = oob;
		UnityEngine.Object.FindObjectOfType<OobCoopInteriorSystem>().Refresh();
		this.Refresh();
		UI_GenericOobletList.instance.BeginClose();
	}

	public static UI_OobCoopUI instance;

	public ListBehaviourHandler oobletList;

	public ListBehaviourHandler upgradeList;

	public ListBehaviourHandler seedsList;

	public ListBehaviourHandler commentList;

	public GameObject seedsLst_rt;

	public Color upgrade_default;

	public Color upgrade_available;

	public Color spriteShadow_upgrade;

	public Color spriteShadow_unavailable;

	public Transform stats_bonus;

	public Transform stats_clear;

	public Transform stats_water;

	public Transform stats_harvest;

	public Transform stats_plant;

	public Transform stats_heat;

	private static TextObject noSeeds;

	private static TextObject addSeedsHeader;

	private static TextObject selectOobletHeader;

	private static TextObject oobcoopFullyUpgraded;

	private static TextObject youHaventDiscoveredBlueprintYet;

	private static TextObject selectOobletTooltip;

	private static TextObject removeOobletTooltip;

	private static TextObject bonusHeader;

	/// <summary>
	/// Public because UI_OobCoopUpgrade reads these two texts.
	/// </summary>
	public static TextObject youDontHaveIngredients;

	public static TextObject upgradeConfirmation;

	private OobletStats[] ooblets;

	/// <summary>
	/// Coop items ordered by level, with index 0 as level 1.
	/// </summary>
	private CollectableItem[] upgrades;

	private TileObject_Furniture coop;

	public Material shadowShader;

	/// <summary>
	/// Unscaled time at which DrawOoblets next picks a speaking slot.
	/// </summary>
	private float refreshCommentTimer;

	private int selectedOobletSlot;

	/// <summary>
	/// Stays -1 until a seed slot has been submitted.
	/// </summary>
	private int selectedSeedSlot = -1;
}
