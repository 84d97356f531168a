using UnityEngine;

/// <summary>
/// Cooking at an appliance (a placed hotplate or kettle): the learned recipes of its group, and cooking one takes
/// its ingredients and energy from the player and gives the dish.
/// </summary>
public class UI_Oven : UI_Panel, IRecordInstance
{
	public static UI_Oven instance;

	public ContainedText header;
	public ListBehaviourHandler recipeList;

	CraftingRecipe[] recipes;

	static TextObject cookHeader;
	static TextObject cookTooltip;
	static TextObject missingIngredients;
	static TextObject noRecipes;

	public static void LocalizeStrings()
	{
		cookHeader = TextObject.Create("UI_Oven/cookHeader", "What should I cook?");
		cookTooltip = TextObject.Create("UI_Oven/cookTooltip", "cook");
		missingIngredients = TextObject.Create("UI_Oven/missingIngredients", "I don't have the ingredients for that!");
		noRecipes = TextObject.Create("UI_Oven/noRecipes", "I don't know any recipes for this yet!");
	}

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// The list delegates are added here, so Init runs once per panel.
	/// </summary>
	public void Init(Items.RecipeGroup group)
	{
		recipes = ItemLibrary.Get().GetRecipeGroup(group, true);
		header.SetText(recipes.Length == 0 ? noRecipes.ToString() : cookHeader.ToString());
		recipeList.renderDelegate += RenderRecipe;
		recipeList.submitDelegate += Cook;
		recipeList.FillList(recipes.Length);
	}

	void RenderRecipe(int index, Transform root)
	{
		CraftingRecipe r = recipes[index];
		r.UI_Draw(true, root);
		AltButtonJuice2 btn = root.GetComponentInChildren<AltButtonJuice2>();
		if (r.IsMet(InventoryManager.PlayerInv()))
		{
			btn.UnDisable();
		}
		else
		{
			btn.Disable();
		}
		root.GetComponentInChildren<ToolTippableUI>().aButton = cookTooltip.ToString();
	}

	void Cook(int index, Transform root)
	{
		CraftingRecipe r = recipes[index];
		InventoryContainer pockets = InventoryManager.PlayerInv();
		InventoryManager im = ManagerSingleton<InventoryManager>.I();
		if (!r.IsMet(pockets))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(missingIngredients.ToString());
			return;
		}
		if (SystemToggle.Get().energyDeplete && im.currentPlayerEnergy < r.energyCost)
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(UI_ErrorTip.notEnoughEnergy.ToString());
			return;
		}
		CollectableItem dish = r.outItem.itm;
		if (!pockets.CanAcceptItem(dish, r.outItem.amt))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(UI_Processor.fullPockets.ToString());
			return;
		}
		r.ConsumeFromContainer(pockets);
		if (SystemToggle.Get().energyDeplete)
		{
			im.SetEnergyByDelta(-r.energyCost);
		}
		InventoryManager.PlayerInventoryGetItem(dish, true, 0, r.outItem.amt);
		ManagerSingleton<Stats.Statistics>.I().Log(Stats.ActionType.craftItem_specific, r.outItem.amt, dish, 0);
		recipeList.FillList(recipes.Length);
	}

	void Update()
	{
		if (closing || opening)
		{
			return;
		}
		InputController.GetInputObjects(out InputController input, out Rewired.Player player);
		if (input.CancelBtn(player))
		{
			BeginClose();
		}
	}
}
