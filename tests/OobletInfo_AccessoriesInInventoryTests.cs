/*
 * Clicking a row of an ooblet's accessory list moves a wand between the inventory and the ooblet,
 * and a species without hands refuses it.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class OobletInfo_AccessoriesInInventoryTests : SpawnedPlayerTest
{
	[Fact]
	public void AClickPutsOnOrTakesOff_AWandNeedsHands()
	{
		BehindTheCheck();
		UIManager.I();
		InputController.I();
		Frames(16);
		var wand = Item<OobletAccessory>("StarWand");
		Inv().Add(wand);
		Inv().Add(Item("Caroot"));
		var pip = Ooblet("Pip");
		var info = ToItsAccessories(pip).oobletInfo;
		var list = info.accessoriesInInventory.lbh;
		// Only the wand is listed; the Caroot is not an accessory.
		Single(list.uiList.items);
		Click(list.uiList.items[0]);
		Equal(new[] { wand }, pip.accessories);
		Empty(list.uiList.items);
		Inv().Add(wand);
		info.accessoriesInInventory.Refresh();
		// With the wand worn and a second one carried, the click takes the worn one off, leaving
		// two in the inventory.
		Click(list.uiList.items[0]);
		Empty(pip.accessories);
		Equal(2, Inv().NumberOfThisItem(wand));
		pip.species = OobletSpecies.chickadingding;
		Click(list.uiList.items[0]);
		Equal("they've got no hands!", ErrorShown());
		Empty(pip.accessories);
	}
}
