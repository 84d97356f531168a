using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_HairChooser_NewTests : G4Test
{
	readonly HairMeshItem bob, mohawk;

	public UI_HairChooser_NewTests()
	{
		bob = Item<HairMeshItem>("bob");
		mohawk = Item<HairMeshItem>("mohawk");
		mohawk.basePrice = 100;
		bob.displayType = mohawk.displayType = PurchaseDisplayType.hair;
		Libraries();
		HairShop(bob, mohawk, Item<HairMeshItem>("beard"), mohawk);
		View<UI_HairChooser_New>(p => p.hairList = List(p, "list", ShopCell));
		Inv.hair = bob;
		Inv.hairColor = 2;
	}

	static ListBehaviourHandler Chooser()
	{
		Get<UI_HairChooser_New>().Init(false);
		return UI_HairChooser_New.instance.hairList;
	}

	[Fact]
	public void ListsStyles_TriesOn_CancelRestores()
	{
		var list = Chooser();
		Transform worn = Cell(list, 0), sold = Cell(list, 1);
		Assert.Equal((2, UI_HairChooser_New.instance.currentSprite, "", "buy", "200"), (list.uiList.items.Length, worn.GetComponentInChildren<Image>().sprite, worn.GetComponentInChildren<ToolTippableUI>().aButton, sold.GetComponentInChildren<ToolTippableUI>().aButton, Text(sold.Find("btn/price"))));
		Select(list, 1);
		Inv.hairColor = 5;
		Assert.Equal(mohawk, Inv.hair);
		Press("Cancel");
		Assert.Equal((bob, 2), (Inv.hair, Inv.hairColor));
	}

	[Fact]
	public void Submit_PaysAfterAsking_OwnedAreFree()
	{
		Inv.money = 150;
		var list = Chooser();
		Select(list, 1);
		Submit(list, 1);
		Assert.Equal("You need more gummies!", InfoText());
		UI_InfoDialog.instance.End();
		Inv.money = 500;
		Submit(list, 1);
		UI_ConfirmationDialog.instance.Yes();
		Assert.Equal((300, true, true), (Inv.money, Stats.Statistics.I().PlayerHasOwnedThis(mohawk), HairLauncher.didChangeHair));
		Frames(3);
		Submit(Chooser(), 0);
		Assert.Equal((300, true), (Inv.money, UI_HairChooser_New.instance.closing));
	}
}
