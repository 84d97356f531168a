using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class CraftingRecipeTests : G0Test
{
	readonly CollectableItem flour = New<CollectableItem>(), egg = New<CollectableItem>(), cake = New<CollectableItem>();

	static CraftingRecipe.ProcessorRecipeItem Part(CollectableItem i, int n) => new CraftingRecipe.ProcessorRecipeItem { itm = i, amt = n };

	CraftingRecipe Cake()
	{
		var r = New<CraftingRecipe>();
		(r.inItems, r.outItem, flour.dispName, cake.dispName) = (new[] { Part(flour, 3), Part(egg, 1) }, Part(cake, 1), "Flour", "Cake");
		return r;
	}

	[Fact]
	public void IsMet_HowMany_Consume()
	{
		var r = Cake();
		InventoryContainer a = new InventoryContainer(), b = new InventoryContainer();
		a.Add(flour, 4, false);
		Assert.Equal((false, 0), (r.IsMet(a), r.HowManyCanIMake(a)));
		a.Add(egg, 2, false);
		Assert.Equal((true, 1), (r.IsMet(a), r.HowManyCanIMake(a)));
		r.ConsumeFromContainer(a);
		Assert.Equal((1, 1), (a.HowManyOfThis(flour), a.HowManyOfThis(egg)));
		b.Add(flour, 5, false);
		r.ConsumeFromContainers(new List<InventoryContainer> { a, b });
		Assert.Equal((0, 3, 0), (a.HowManyOfThis(flour), b.HowManyOfThis(flour), a.HowManyOfThis(egg)));
	}

	[Fact]
	public void Unlock_OnceWithAlert_DayOne()
	{
		CraftingRecipe r = Cake(), auto = Cake();
		r.Unlock(true);
		r.Unlock(true);
		Assert.Equal((true, "Cake recipe"), (r.IsUnlocked(), r.DisplayName()));
		Assert.Equal("Recipe for <color=#FFC02B>Cake</color> learned!", Assert.Single(UIManager.I().alertQueue).msg);
		(auto.autoUnlock, items.allRecipes) = (true, new[] { Cake(), auto });
		CraftingRecipe.DayOneAutoUnlock();
		Assert.Equal(new[] { r, auto }, InventoryManager.I().unlockedRecipes);
	}

	[Fact]
	public void UI_Draw_OutputAndIngredients()
	{
		var root = new GameObject("row").transform;
		var list = Add<UI_List>(root, "list");
		list.sourceItem = Add<TextMeshProUGUI>(list, "item/desc").transform.parent.gameObject;
		Add<UnityEngine.UI.Image>(list, "item/sprite");
		Add<TextMeshProUGUI>(root, "name");
		Add<RenderUIMesh>(root, "mesh");
		Cake().UI_Draw(true, root);
		Assert.Equal(("Cake", 2, "Flour x3"), (root.Find("name").GetComponent<TMP_Text>().text, list.items.Length, list.items[0].transform.Find("desc").GetComponent<TMP_Text>().text));
	}
}
