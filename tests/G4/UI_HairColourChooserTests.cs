using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_HairColourChooserTests : G4Test
{
	readonly UI_HairColourChooser panel;
	readonly ListBehaviourHandler list;

	public UI_HairColourChooserTests()
	{
		ColourItem[] colours = { Item<ColourItem>("Colour2"), Item<ColourItem>("Colour5") };
		colours[0].colour = 2;
		colours[1].colour = 5;
		Libraries(colours);
		HairShop(colours);
		Lib<NumberLibrary>().priceOfHairColour = 50;
		GraphicsLibrary.Get().sprayBottleMeshes = new Mesh[6];
		Inv.hairColor = Inv.facialHairColour = 2;
		panel = Open<UI_HairColourChooser>(p =>
		{
			p.hairList = List(p, "list", ShopCell);
			p.tabs = new[] { "hair", "face" }.Select(n => { Add<TextMeshProUGUI>(p, n + "/t"); return Add<Image>(p, n + "/pop").rectTransform.parent as RectTransform; }).ToArray();
		});
		panel.Init();
		list = panel.hairList;
	}

	string Label(int i) { return Cell(list, i).GetComponentInChildren<ToolTippableUI>().aButton; }

	[Fact]
	public void MarksWorn_Previews_Tabs_CancelUndoes()
	{
		Assert.Equal((panel.currentSprite, "", "buy"), (Cell(list, 0).GetComponentInChildren<Image>().sprite, Label(0), Label(1)));
		Select(list, 1);
		Assert.Equal(5, Inv.hairColor);
		panel.ClickedTab(panel.tabs[1]);
		Select(list, 0);
		Select(list, 1);
		Frames(4);
		Assert.Equal((2, 5, Color.white, 1f), (Inv.hairColor, Inv.facialHairColour, panel.tabs[1].GetComponentInChildren<TMP_Text>().color, panel.tabs[1].localScale.x));
		Press("Navigate Hotbar");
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
		Submit(list, 1);
		Assert.Equal("you need more gummies!", InfoText());
		UI_InfoDialog.instance.End();
		Inv.money = 80;
		Submit(list, 1);
		UI_ConfirmationDialog.instance.Yes();
		Assert.Equal((30, true, true), (Inv.money, panel.closing, Stats.Statistics.I().PlayerHasOwnedThis(FullItemLibrary.Get().GetItem("Colour5"))));
	}
}
