using System.Linq;
using UnityEngine;
using Xunit;
using G = UILibrary.GrumboirePage;
using M = UI_GrumboireModal;

public class UI_GrumboireModalTests : G4Test
{
	readonly M modal;

	public UI_GrumboireModalTests()
	{
		Libraries();
		var ui = Lib<UILibrary>();
		ui.grumboirePages = new[] { G.friends, G.badges };
		ui.slidingTweens = new UIPanelTween[3];
		Lib<NPCLibrary>();
		View<UI_AlmanacFriends>();
		View<UI_GrumboireBadges>();
		modal = Open<M>(p =>
		{
			p.pageColours = new[] { Color.black, Color.white, Color.black, Color.red };
			p.pagination = Add<UI_List>(p, "dots");
			p.pagination.sourceItem = Obj(p, "dots/dot/dotImg").transform.parent.gameObject;
			Add<GrumboireTabs>(p, "tabs").tabs = new[] { "0", "1", "2", "3" }.Select(n => Obj(p, "tabs/" + n).transform).ToArray();
			Wire(Add<EnergyMeter>(p, "forEnergy/meter"));
		});
		Frames(3);
	}

	float Dot(int i) => modal.pagination.items[i].transform.GetChild(0).localScale.x;
	float Tab(int i) => modal.GetComponentInChildren<GrumboireTabs>().tabs[i].localScale.x;

	[Fact]
	public void OnePage_ByTabOrNext_NumberAndColour()
	{
		modal.OpenSpecific(G.friends);
		var friends = UI_AlmanacFriends.instance;
		Assert.Equal(("Frenz!", 1.2f), (modal.frenzLabel.text, Tab(1)));
		modal.ClickedOnPage((int)G.badges);
		Frames(1);
		Assert.Equal((true, true, 1.2f), (friends == null, (bool)UI_GrumboireBadges.instance, Tab(3)));
		M.OpenNext(UI_GrumboireBadges.instance, G.badges, 1);
		Assert.Equal(("1", 2f, 1f, Color.white), (modal.pageNumber.text, Dot(0), Dot(1), modal.recolourMaterial.color));
		M.OpenNext(UI_AlmanacFriends.instance, G.friends, -1);
		Assert.Equal(("2", Color.red, true), (modal.pageNumber.text, modal.recolourMaterial.color, (bool)UI_GrumboireBadges.instance));
	}

	[Fact]
	public void Meter_Close_OpenLast_HeldItemStopsPaging()
	{
		Transform hand = NewPlayer().hand;
		var apple = Thing("apple");
		apple.mesh = Blank<Mesh>("appleMesh");
		modal.OpenSpecific(G.badges);
		modal.ShowMeter();
		Frames(4);
		Assert.Equal(1f, modal.GetComponentInChildren<EnergyMeter>().GetComponent<CanvasGroup>().alpha);
		InventoryManager.PlayerInv().itms[0].SetItemAndQuantity(apple, 1);
		M.Close();
		Assert.True(modal.closing && Played("grumboireCloseSound") && hand.Find("appleMesh"));
		Frames(3);
		Get<M>().OpenLast();
		Assert.True(UI_GrumboireBadges.instance);
		UI_Inventory.LocalizeStrings();
		UI_DepositTest.heldCell = InventoryManager.PlayerInv().itms[0];
		M.OpenNext(new GameObject("inv").AddComponent<UI_Inventory>(), G.inventory, 1);
		Assert.Equal(("Place your item first!", G.badges), (TipText(), M.lastPage));
	}
}
