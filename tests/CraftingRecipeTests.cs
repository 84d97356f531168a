/*
 * Uses the library's first two recipes. The soup tests meeting, counting and consuming ingredients
 * across containers, and the tea tests unlocking once with one queued alert that the UI later
 * clears.
 */
using System.Collections.Generic;
using Xunit;

public class CraftingRecipeTests : ScenePathTest
{
	static CraftingRecipe Soup => ItemLibrary.Get().allRecipes[0];

	[Fact]
	public void IsMet_HowMany_Consume()
	{
		CollectableItem caroot = Item<CollectableItem>("Caroot"), cloth = Item<CollectableItem>("Clothplant");
		InventoryContainer a = new InventoryContainer(), b = new InventoryContainer();
		a.Add(caroot, 4, false);
		Assert.Equal((false, 0), (Soup.IsMet(a), Soup.HowManyCanIMake(a)));
		a.Add(cloth, 2, false);
		// Four caroots without cloth meet nothing; adding two cloth makes one soup. Consuming it
		// takes 3 caroots and 1 cloth, leaving 1 of each.
		Assert.Equal((true, 1), (Soup.IsMet(a), Soup.HowManyCanIMake(a)));
		Soup.ConsumeFromContainer(a);
		Assert.Equal((1, 1), (a.HowManyOfThis(caroot), a.HowManyOfThis(cloth)));
		b.Add(caroot, 5, false);
		// Across containers, a is used first: its 1 caroot, then the other 2 come from b's 5,
		// leaving 3.
		Soup.ConsumeFromContainers(new List<InventoryContainer> { a, b });
		Assert.Equal((0, 3, 0), (a.HowManyOfThis(caroot), b.HowManyOfThis(caroot), a.HowManyOfThis(cloth)));
	}

	[Fact]
	public void Unlock_OnceWithAnAlertShown_DayOneUnlocksTheAutomatic()
	{
		_ = GameManager.I();
		CraftingRecipe tea = ItemLibrary.Get().allRecipes[1];
		tea.Unlock(true);
		// Unlocking a second time adds no second alert.
		tea.Unlock(true);
		Assert.Equal((true, "Sweet Tea recipe"), (tea.IsUnlocked(), tea.DisplayName()));
		Assert.Equal("Recipe for <color=#FFC02B>Sweet Tea</color> learned!", Assert.Single(UIManager.I().alertQueue).msg);
		Frames(3);
		Assert.NotNull(Opened<UI_QueuedAlert>());
		CraftingRecipe.DayOneAutoUnlock();
		// The day-one unlock adds the soup after the tea that was already known.
		Assert.Equal(new[] { tea, Soup }, InventoryManager.I().unlockedRecipes);
		Frames(60);
		Assert.True(UIManager.I().alertQueue.Count == 0 && Opened<UI_QueuedAlert>() == null);
	}
}
