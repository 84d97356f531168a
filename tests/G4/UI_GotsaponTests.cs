using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_GotsaponTests : G4Test
{
	[Fact]
	public void ShowsPrizes_HadOnesGreyed_FiveTokensBuyOne_CancelLetsGo()
	{
		var token = Thing("token");
		token.referenceUUID = "fdb240eac1fd3bf408d26c109d700fab";
		token.dispName_p = "tokens";
		Libraries(token);
		Lib<TextLibrary>().gotsapon_noToken = new TextObject("", "No {0}!");
		TextLibrary.Get().gotsapon_notEnoughToken = new TextObject("", "Few {0}!");
		View<UI_Gotsapon>(p => p.cells = new[] { "a", "b" }.Select(n => { Add<TMPro.TextMeshProUGUI>(p, n + "/t"); Add<RenderUIMesh>(p, n + "/icon"); return Add<Image>(p, n).gameObject; }).ToArray());
		new GameObject("cam").AddComponent<CameraLerp>();
		var machine = new GameObject("machine").AddComponent<Gotsapon>();
		machine.possibleItems.items = new[] { Thing("hat"), Thing("cup") };
		Stats.Statistics.I().LogCollectionOfItem((CollectableItem)machine.possibleItems.items[1]);
		Use(machine);
		var panel = UI_Gotsapon.instance;
		Transform hat = panel.cells[0].transform, cup = panel.cells[1].transform;
		Frames(2);
		Assert.Equal((0f, true), (hat.localScale.x, cup.localScale.x > 0));
		Frames(12);
		Assert.Equal((1f, "*\nhat\n*", "cup", "0 tokens", true), (hat.localScale.x, Text(hat), Text(cup), panel.playerMoney.text, panel.getButton.IsDisabled()));
		Assert.Equal((false, true, panel.noGetShader), (hat.GetComponent<Image>().sprite == panel.noGetTexture, cup.GetComponent<Image>().sprite == panel.noGetTexture, cup.GetComponentInChildren<MeshRenderer>().sharedMaterial.shader));
		panel.Get();
		Assert.Equal("No tokens!", InfoText());
		Give(token, 4);
		panel.Get();
		Assert.Equal(("Few tokens!", 4), (InfoText(), Has(token)));
		Give(token, 1);
		panel.Get();
		Frames(8);
		Assert.Equal((0, true, true), (Has(token), panel == null, Game.InNormalState()));
		Use(machine);
		Press("Cancel");
		Assert.True(UI_Gotsapon.instance.closing && Game.InNormalState());
	}
}
