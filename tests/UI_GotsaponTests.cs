/*
 * Opens a Gotsapon machine with four possible prizes and checks its display and payment. Prize
 * cells grow in from scale 0 and show each item's name. A prize not yet collected is framed by
 * stars, while the collected balloon gets the noGet sprite and shader. Playing needs 5 tokens, and
 * Cancel on a reopened machine returns to normal state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_GotsaponTests : PocketsAndListsTest
{
	[Fact]
	public void ShowsPrizes_HadOnesGreyed_FiveTokensBuyOne_CancelLetsGo()
	{
		Playing();
		CollectableItem token = Item("GotsaponToken"), hat = Item("FloppyHat"), balloon = Item("RedBalloon");
		var machine = new GameObject("machine").AddComponent<Gotsapon>();
		machine.possibleItems.items = new[] { hat, balloon, Item("WinterCoat"), Item("StarWand") };
		Stats.Statistics.I().LogCollectionOfItem(balloon);
		Use(machine);
		var panel = UI_Gotsapon.instance;
		Transform a = panel.cells[0].transform, b = panel.cells[1].transform;
		Frames(2);
		// After two frames the first cell is still at scale 0 while the second has begun to grow.
		Assert.Equal((0f, true), (a.localScale.x, b.localScale.x > 0));
		Frames(12);
		Assert.Equal((1f, "*\nFloppy Hat\n*", "Red Balloon", "0 Gotsapon Tokens", true), (a.localScale.x, Text(a), Text(b), panel.playerMoney.text, panel.getButton.IsDisabled()));
		Assert.Equal("Star Wand", Text(panel.cells[3].transform));
		Assert.Equal((false, true, panel.noGetShader), (a.GetComponent<Image>().sprite == panel.noGetTexture, b.GetComponent<Image>().sprite == panel.noGetTexture, b.GetComponentInChildren<MeshRenderer>().sharedMaterial.shader));
		Click("UIManager/UI/UI_Gotsapon/pay/get");
		// With no tokens, or with 4, an info dialog explains and nothing is taken.
		Assert.Equal("You don't have any Gotsapon Tokens!", InfoText());
		UI_InfoDialog.instance.End();
		Give(token, 4);
		Frames(10);
		Click("UIManager/UI/UI_Gotsapon/pay/get");
		Assert.Equal(("You need 5 Gotsapon Tokens to play!", 4), (InfoText(), Has(token)));
		UI_InfoDialog.instance.End();
		Give(token, 1);
		Frames(10);
		Click("UIManager/UI/UI_Gotsapon/pay/get");
		// With 5 tokens all are spent, the panel is gone and the game is back in normal state.
		Assert.Equal((0, true, true), (Has(token), panel == null, Game.InNormalState()));
		Use(machine);
		Press("Cancel");
		Assert.True(UI_Gotsapon.instance.closing && Game.InNormalState());
	}
}
