/*
 * Stocks the hair shop with bob, mohawk, a beard and a second mohawk, and has the player wear bob
 * in colour 2. Chooser uses a salon chair and returns the hair list after a frame. The tests check
 * the rows and prices, trying hair on by selection, Cancel restoring hair and colour, and buying
 * only after the money check and confirmation.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_HairChooser_NewTests : PocketsAndListsTest
{
	readonly CollectableItem bob, mohawk;

	public UI_HairChooser_NewTests()
	{
		(bob, mohawk) = (Item("BobHair"), Item("MohawkHair"));
		ShopManager.I().hairShop.availableItems = System.Array.ConvertAll(new[] { bob, mohawk, Item("BushyBeard"), mohawk }, i => new ShopInventory.ShopItem { item = i });
		Inv.hair = (HairMeshItem)bob;
		Inv.hairColor = 2;
	}

	static ListBehaviourHandler Chooser()
	{
		var chair = new GameObject("salon chair").AddComponent<HairLauncher>();
		Use(chair);
		Frames(1);
		return UI_HairChooser_New.instance.hairList;
	}

	[Fact]
	public void ListsStyles_TriesOn_CancelRestores()
	{
		var list = Chooser();
		Transform worn = Row(list, 0), sold = Row(list, 1);
		// Only two rows are listed: the worn bob, marked with the current sprite and no button
		// label, and the mohawk for sale at 200; the beard and the duplicate are left out.
		Assert.Equal((2, UI_HairChooser_New.instance.currentSprite, "", "buy", "200"), (list.uiList.items.Length, worn.GetComponentInChildren<Image>().sprite, worn.GetComponentInChildren<ToolTippableUI>().aButton, sold.GetComponentInChildren<ToolTippableUI>().aButton, Text(sold.Find("btn/price"))));
		Select(list, 1);
		Inv.hairColor = 5;
		Assert.Equal(mohawk, Inv.hair);
		Press("Cancel");
		// Cancel restores both the hair and the colour, undoing the change to 5.
		Assert.Equal((bob, 2), (Inv.hair, Inv.hairColor));
	}

	[Fact]
	public void Submit_PaysAfterAsking_OwnedAreFree()
	{
		Inv.money = 150;
		var list = Chooser();
		Select(list, 1);
		Pick(list, 1);
		Assert.Equal("You need more gummies!", InfoText());
		UI_InfoDialog.instance.End();
		Inv.money = 500;
		Pick(list, 1);
		Click("UIManager/UI/UI_ConfirmationDialog/box/yuh");
		// Confirming takes 200 of 500, records the mohawk as owned and flags the hair as changed.
		Assert.Equal((300, true, true), (Inv.money, Stats.Statistics.I().PlayerHasOwnedThis(mohawk), HairLauncher.didChangeHair));
		Frames(3);
		Pick(Chooser(), 0);
		// Worn hair costs nothing: picking that row keeps money at 300 and closes the chooser.
		Assert.Equal((300, true), (Inv.money, UI_HairChooser_New.instance == null || UI_HairChooser_New.instance.closing));
	}
}
