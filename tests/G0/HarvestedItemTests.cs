using TMPro;
using UnityEngine;
using Xunit;

public class HarvestedItemTests : G0Test
{
	static HarvestedItem Crop(string uuid = "")
	{
		var c = New<HarvestedItem>("", uuid);
		(c.dispName, c.basePrice) = ("Tea", 20);
		return c;
	}

	[Fact]
	public void EdibleCrop_Description_Price()
	{
		TextLibrary.LocalizeStrings_Glob();
		var tea = Crop();
		(tea.tags, tea.playerEnergyInc, tea.additionalConsumeEffect, tea.additionalConsumeValue) = (new[] { ItemTag.playerEat }, 15, HarvestedItem.ItemConsumeEffect.incRunSpeed, 2);
		Assert.EndsWith("\nContains <color=#27A9CF>15</color> energy. Increases run speed by <color=#27A9CF>2</color>.", tea.GetDescription());
		Assert.DoesNotContain("\n", tea.GetDescription(false) + Crop().GetDescription());
		Assert.Equal(120, tea.OobnetPrice());
		(data.textLibrary.treabieShrineDesc, tea.treabieShrineEffect) = (new[] { "a", "b", "c" }, HarvestedItem.TreabieShrineEffect.portforward);
		Assert.Equal("c", tea.TreabieDesc());
	}

	[Fact]
	public void SpecialCrops()
	{
		Assert.Equal((3, 4, 1), (Crop("49ca7983b84fc7b46a1b1c044699932f").WildQuantity(), Crop("fda4bfbb77aa6e5438aeaaac03610150").WildQuantity(), Crop().WildQuantity()));
		Lib<AudioLibrary>().errorSound = New<AudioSequence>();
		View<UI_InfoDialog>(p => { p.scrollingText = Add<NewScrollingText>(p, "txt"); Add<TextMeshProUGUI>(p, "txt"); Add<WobbleDriver>(p, "box"); });
		Crop("817aef89e46e8d7459db071c9d8b9cf3").Consumed();
		Frames(40);
		Assert.StartsWith("<color=#FFC02B>Tea</color> has made you very sleepy", UI_InfoDialog.instance.scrollingText.GetComponent<TMP_Text>().text);
	}
}
