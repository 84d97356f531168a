/*
 * Opens the colour chooser from a salon chair set to launch colours, with colours 2 and 5 on sale
 * and both hair and facial hair colour at 2. The tests check the row labels and price and
 * previewing a colour by selection. They also check switching between the hair and face tabs by
 * click or by Navigate Hotbar, Cancel undoing both colours, and paying 50 after the money check
 * and confirmation.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_HairColourChooserTests : PocketsAndListsTest
{
	readonly UI_HairColourChooser panel;
	readonly ListBehaviourHandler list;

	public UI_HairColourChooserTests()
	{
		ShopManager.I().hairShop.availableItems = new[] { new ShopInventory.ShopItem { item = Item("Colour2") }, new ShopInventory.ShopItem { item = Item("Colour5") } };
		Inv.hairColor = Inv.facialHairColour = 2;
		var chair = new GameObject("salon chair").AddComponent<HairLauncher>();
		chair.launches = HairLauncher.Launches.colour;
		Use(chair);
		Frames(1);
		panel = UI_HairColourChooser.instance;
		list = panel.hairList;
	}

	string Label(int i) { return Row(list, i).GetComponentInChildren<ToolTippableUI>().aButton; }

	[Fact]
	public void MarksWorn_Previews_Tabs_CancelUndoes()
	{
		Assert.Equal((panel.currentSprite, "", "buy", "50"), (Row(list, 0).GetComponentInChildren<Image>().sprite, Label(0), Label(1), Text(Row(list, 1).Find("btn/price"))));
		Select(list, 1);
		Assert.Equal(5, Inv.hairColor);
		Click("UIManager/UI/UI_HairColourChooser/tabs/face");
		Select(list, 0);
		Select(list, 1);
		// On the face tab, selecting changes only the facial hair colour. By then the hair colour
		// reads 2 again, and the face tab is white at full scale.
		Assert.Equal((2, 5, Color.white, 1f), (Inv.hairColor, Inv.facialHairColour, panel.tabs[1].GetComponentInChildren<TMP_Text>().color, panel.tabs[1].localScale.x));
		// Tilting switches tabs again; Cancel then restores both colours to 2 and records no
		// change.
		Tilt("Navigate Hotbar", 1);
		Select(list, 0);
		Select(list, 1);
		Press("Cancel");
		Assert.Equal((2, 2, true, false), (Inv.hairColor, Inv.facialHairColour, panel.closing, HairLauncher.didChangeHair));
	}

	[Fact]
	public void Submit_PaysAfterAsking()
	{
		Inv.money = 30;
		Select(list, 1);
		Pick(list, 1);
		Assert.Equal("you need more gummies!", InfoText());
		UI_InfoDialog.instance.End();
		Inv.money = 80;
		Pick(list, 1);
		Click("UIManager/UI/UI_ConfirmationDialog/box/yuh");
		// Paying 50 of 80 leaves 30, and colour 5 is recorded as owned.
		Assert.Equal((30, true, true), (Inv.money, panel == null || panel.closing, Stats.Statistics.I().PlayerHasOwnedThis(Item("Colour5"))));
	}
}
