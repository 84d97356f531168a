using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The panel of an appliance (a processor: a hotplate, a kettle): the recipes of its kind that the player knows, each
/// cooked from the pockets. Also the processor's texts and rules shared with the other item panels.
/// </summary>
public class UI_Processor : UI_Panel
{
	public ListBehaviourHandler recipes;
	CraftingRecipe[] known;

	public static TextObject addTooltip;
	public static TextObject fullPockets;
	public static TextObject oobletIsBusy;

	public static void LocalizeStrings()
	{
		addTooltip = TextObject.Create("UI_Processor/addTooltip", "add");
		fullPockets = TextObject.Create("UI_Processor/fullPockets", "Your pockets are full!");
		oobletIsBusy = TextObject.Create("UI_Processor/oobletIsBusy", "That ooblet is already busy!");
	}

	/// <summary>
	/// True, with a tip to the player, when the ooblet already works in a coop or a processor.
	/// </summary>
	public static bool BusyOoblet(OobletStats oob)
	{
		if (!oob.AssignedToCoopOrProcessor())
		{
			return false;
		}
		ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(oobletIsBusy.ToString());
		return true;
	}

	public void Init(Items.RecipeGroup group)
	{
		known = ItemLibrary.Get().GetRecipeGroup(group, true);
		recipes.renderDelegate += RenderRecipe;
		recipes.submitDelegate += Cook;
		recipes.FillList(known.Length);
		recipes.TryToSelectIndex_FallBacktoClosest(0);
	}

	void RenderRecipe(int index, Transform root)
	{
		known[index].UI_Draw(true, root);
	}

	/// <summary>
	/// One batch of the recipe, its ingredients taken from the pockets, while they hold enough and have room for it.
	/// </summary>
	void Cook(int index, Transform root)
	{
		CraftingRecipe recipe = known[index];
		if (recipe.HowManyCanIMake(InventoryManager.PlayerInv()) == 0)
		{
			return;
		}
		if (!InventoryManager.PlayerInv().CanAcceptItem(recipe.outItem.itm, recipe.outItem.amt))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(fullPockets.ToString());
			return;
		}
		recipe.ConsumeFromContainers(new List<InventoryContainer> { InventoryManager.PlayerInv() });
		InventoryManager.PlayerInv().Add(recipe.outItem.itm, recipe.outItem.amt);
		ManagerSingleton<Stats.Statistics>.I().Log(Stats.ActionType.craftItem_specific, recipe.outItem.amt, recipe.outItem.itm, 0);
	}

	void Update()
	{
		if (closing)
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
