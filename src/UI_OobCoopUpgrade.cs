/*
 * Confirms an oobcoop upgrade by one level. It shows the current and next coop side by side and
 * lists the next recipe's ingredients with the counts owned. Init must run before Confirm because
 * it sets recipe. Confirm takes the ingredients from the player's inventory, raises action (which
 * UI_OobCoopUI handles by swapping the coop item) and closes.
 */
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_OobCoopUpgrade : UI_Panel, IRecordInstance
{
	public event UI_OobCoopUpgrade.DoThis action;

	public void RecordInstance()
	{
		UI_OobCoopUpgrade.instance = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (this.closing)
		{
			return;
		}
		InputController inputController;
		Rewired.Player player;
		InputController.GetInputObjects(out inputController, out player);
		// Cancel closes the panel without raising action.
		if (inputController.CancelBtn(player))
		{
			this.BeginClose();
		}
	}

	/// <summary>
	/// coopIndex is the 0-based current row. For coopIndex 1 (level 2), the header says level 3,
	/// the recipe comes from index 2, and the coops at rows 1 and 2 are rendered.
	/// </summary>
	public void Init(int coopIndex)
	{
		string text = (coopIndex + 1 + 1).ToString();
		this.header.SetText(UI_OobCoopUI.upgradeConfirmation.ToString(text));
		this.recipe = ItemLibrary.Get().oobCoops_recipes[coopIndex + 1];
		this.cost.renderDelegate += this.RenderCost;
		this.cost.FillList(this.recipe.inItems.Length);
		this.RenderCoop(this.oobcoop1, coopIndex);
		this.RenderCoop(this.oobcoop2, coopIndex + 1);
	}

	public void Confirm()
	{
		// If the recipe is not met, nothing is consumed and the panel stays open.
		if (!this.recipe.IsMet(InventoryManager.PlayerInv()))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(UI_OobCoopUI.youDontHaveIngredients.ToString(), -1, false, true, true);
			return;
		}
		this.recipe.ConsumeFromContainer(InventoryManager.PlayerInv());
		if (this.action != null)
		{
			this.action();
		}
		this.BeginClose();
	}

	public void Cancel()
	{
		this.BeginClose();
	}

	private void RenderCoop(Transform coop, int level)
	{
		CollectableItem collectableItem = ItemLibrary.Get().oobcoops[level];
		coop.Find("sprite").GetComponent<Image>().sprite = collectableItem.sprite;
		coop.Find("desc").GetComponent<TMP_Text>().text = TextLibrary.Get().oobcoopDescriptions[level];
		coop.Find("circle/lvl").GetComponent<TMP_Text>().text = (level + 1).ToString();
	}

	public void RenderCost(int index, Transform root)
	{
		this.Render2(index, root);
	}

	private void Render2(int index, Transform root)
	{
		CraftingRecipe.ProcessorRecipeItem processorRecipeItem = this.recipe.inItems[index];
		// When none are owned, the badge shows just the amount needed, 40 wide, with the icon
		// greyed out. Otherwise it shows owned/needed, such as "3/5", 100 wide.
		int owned = InventoryManager.PlayerInv().NumberOfThisItem(processorRecipeItem.itm);
		bool noneOwned = owned <= 0;
		root.GetComponentInChildren<UI_LinearMeter>().SetValues(owned, processorRecipeItem.amt);
		Image icon = root.Find("icon").GetComponent<Image>();
		icon.sprite = processorRecipeItem.itm.Sprite;
		GraphicsLibrary.GreyOut(icon.gameObject, noneOwned, true, false);
		icon.enabled = true;
		GameObject badge = root.Find("amt_bg").gameObject;
		badge.GetComponentInChildren<TMP_Text>().text = (noneOwned ? processorRecipeItem.amt.ToString() : (owned.ToString() + "/" + processorRecipeItem.amt.ToString()));
		((RectTransform)badge.transform).sizeDelta = new Vector2((noneOwned ? 40 : 100), 40f);
	}

	public static UI_OobCoopUpgrade instance;

	public ListBehaviourHandler cost;

	public Transform oobcoop1;

	public Transform oobcoop2;

	public ContainedText header;

	private CraftingRecipe recipe;

	public delegate void DoThis();
}
