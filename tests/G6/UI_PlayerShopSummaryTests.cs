using UnityEngine;
using static Xunit.Assert;

public class UI_PlayerShopSummaryTests : G6Legacy
{
	UI_PlayerShopSummary summary;
	PlayerShopManager shop => PlayerShopManager.I();

	void OpenSummary(params int[] xps)
	{
		var lib = data.playerShopLibrary;
		(lib.shopXpCaps, lib.saleStats) = (new[] { 10, 20 }, new[] { new PlayerShopLibrary.SaleStat(), new PlayerShopLibrary.SaleStat() });
		items.items = new[] { Item("277719480df38c446bbece5b75254f1f") };
		new GameObject().AddComponent<CameraLerp>();
		shop.playerShopXP = 5;
		foreach (int xp in xps) shop.AddPurchaseEntry(Item("bean"), 1, PlayerShopManager.ShopPurchaseType.Good, xp == 4, false, xp * 2, xp);
		View<UI_JunkGet_Simple>("rewardName=n rewardMesh=m");
		View<UI_PlayerShopSummary>("xpText_total=x/t levelText upgradePointsText meter noItemsObj sumXp sumGummies scroller=m list=m/l{"
			+ string.Join(" stat_details/", "", "bonus/stat:I", "bonus/stat/t:T", "bonus/txt", "sprite:I", "nameTxt:T", "gummy_area/gummies:T", "xpTxt:T") + "}", p => p.wait = 0.1f);
		GameManager.I().currentState = GameManager.GameState.cutscene;
		(summary = Open<UI_PlayerShopSummary>()).Init();
	}

	[Xunit.Fact]
	public void RevealsSalesAddingXp_DoneGivesPoints()
	{
		OpenSummary(4, 5);
		var first = Row(summary.list, 0);
		Equal("+ 4 xp", Str(first, "stat_details/xpTxt"));
		Frames(6);
		Equal((1, 0, "5", Vector3.zero), (shop.playerShopLevel, shop.playerShopXP, summary.sumXp.text, first.localScale));
		summary.DoneBtn();
		False(summary.closing);
		Frames(4);
		Equal((1, 4, 1, "9", "18", Vector3.one), (shop.playerShopLevel, shop.playerShopXP, shop.upgradePoints, summary.sumXp.text, summary.sumGummies.text, first.localScale));
		summary.DoneBtn();
		True(summary.closing && !IsOpen<UI_GenericModal>() && shop.purchaseHistory.Count == 0);
		Equal((1, GameManager.GameState.cutscene), (InventoryManager.PlayerInv().NumberOfThisItem(items.items[0]), GameManager.I().currentState));
		UI_JunkGet_Simple.instance.BeginClose();
		Equal(GameManager.GameState.normal, GameManager.I().currentState);
	}
}
