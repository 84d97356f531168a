using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class ScrollerTests : SpawnedPlayerTest
{
	// The journal's accessory slots of an ooblet wearing a wand and shoes, a row a cell below the other as the list's
	// layout places them (the box shows one row); a click takes the wand off.
	Scroller WandTakenOff(bool onAPad)
	{
		BehindTheCheck();
		UIManager.I();
		InputController.I();
		Frames(16);
		if (onAPad) PickUpAPad();
		var pip = new OobletStats { species = OobletSpecies.mossbun, NickName = "Pip" };
		pip.accessories = new System.Collections.Generic.List<OobletAccessory> { Item<OobletAccessory>("StarWand"), Item<OobletAccessory>("BouncyShoes") };
		Accessories_Worn worn = ToItsAccessories(pip);
		GameObject[] rows = worn.wornLbh.uiList.items;
		for (int i = 0; i < rows.Length; i++) rows[i].transform.localPosition = Vector3.down * 100 * i;
		Click(rows[0]);
		Frames(10);
		return worn.GetComponent<Scroller>();
	}

	[Fact]
	public void OnAPad_TheSelectionFallingToTheNextRowScrollsItIn()
	{
		Scroller s = WandTakenOff(true);
		Equal(100f, s.scrollRect.anchoredPosition.y, 3);
	}

	[Fact]
	public void TheWheelScrollsWithinTheRows_ArrowsShowMore()
	{
		Scroller s = WandTakenOff(false);
		Equal((false, true), (s.theresMoreUpArrow.enabled, s.theresMoreDownArrow.enabled));
		Rewired.ReInput.players.GetPlayer(0).SetAxis("Scroll", -1);
		Frames(5);
		Equal(100f, s.scrollRect.anchoredPosition.y, 3);
		Equal((false, false), (s.theresMoreUpArrow.enabled, s.theresMoreDownArrow.enabled));
		Rewired.ReInput.players.GetPlayer(0).SetAxis("Scroll", 1);
		Frames(5);
		Equal(0f, s.scrollRect.anchoredPosition.y, 3);
	}
}
