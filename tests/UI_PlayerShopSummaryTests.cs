/*
 * Checks the end-of-day player-shop summary. Two logged sales are revealed while their XP is
 * added. The first tap on done finishes the reveal without closing. The second tap closes the
 * panel, clears the history and hands over an UpgradeToken.
 */
using UnityEngine;
using static Xunit.Assert;

public class UI_PlayerShopSummaryTests : CleanLogTest
{
	PlayerShopManager shop => PlayerShopManager.I();

	[Xunit.Fact]
	public void RevealsSalesAddingXp_DoneGivesPoints()
	{
		new GameObject("camera").AddComponent<CameraLerp>();
		shop.playerShopXP = 5;
		shop.AddPurchaseEntry(FullItemLibrary.Get().GetItem("Honey"), 1, PlayerShopManager.ShopPurchaseType.Good, true, false, 8, 4);
		shop.AddPurchaseEntry(FullItemLibrary.Get().GetItem("Milk"), 1, PlayerShopManager.ShopPurchaseType.Good, false, false, 10, 5);
		GameManager.I().currentState = GameManager.GameState.cutscene;
		var summary = Open<UI_PlayerShopSummary>();
		summary.Init();
		var first = Row(summary.list, 0);
		Equal(("Honey", "+ 4 xp", "Good sale"), (Str(first, "stat_details/nameTxt"), Str(first, "stat_details/xpTxt"), Str(first, "stat_details/bonus/stat")));
		// Six frames in, the shop reads level 1 with XP 0 and a total of 5 from the starting XP,
		// and the Honey row is still at scale zero. After done, its 4 XP gives 4 and 9, and
		// gummies total 18, the 8 plus 10 of the two entries.
		Frames(6);
		Equal((1, 0, "5", Vector3.zero), (shop.playerShopLevel, shop.playerShopXP, summary.sumXp.text, first.localScale));
		Tap(summary, "done");
		False(summary.closing);
		Frames(6);
		Equal((1, 4, 1, "9", "18", Vector3.one), (shop.playerShopLevel, shop.playerShopXP, shop.upgradePoints, summary.sumXp.text, summary.sumGummies.text, first.localScale));
		Tap(summary, "done");
		True(summary.closing && !IsOpen<UI_GenericModal>() && shop.purchaseHistory.Count == 0);
		// The game stays in cutscene until the item-get dialog closes, and only then returns to
		// normal.
		Equal((1, GameManager.GameState.cutscene), (InventoryManager.PlayerInv().NumberOfThisItem(FullItemLibrary.Get().GetItem("UpgradeToken")), GameManager.I().currentState));
		UI_JunkGet_Simple.instance.BeginClose();
		Equal(GameManager.GameState.normal, GameManager.I().currentState);
	}
}
