using Badges;
using static Xunit.Assert;

public class UI_PlayerShopCatalogTests : G6Legacy
{
	static ShopUpgradeStore.ShopUpgrade_Entry Upgrade(string id, string after, int cost) =>
		new ShopUpgradeStore.ShopUpgrade_Entry { id = id, lockedBy_id = after, pointCost = cost, reward = new Reward { customUnlock_title = id + "!" } };

	[Xunit.Fact]
	public void ListsUpgrades_SubmitChecksThenBuys()
	{
		(items.items = new[] { Item("277719480df38c446bbece5b75254f1f") })[0].dispName_p = "tokens";
		var store = New<ShopUpgradeStore>();
		store.shopUpgrades = new[] { Upgrade("a", "", 2), Upgrade("b", "a", 3), Upgrade("c", "", 1) };
		Set(typeof(ShopUpgradeStore), "loaded", store);
		BadgeManager.I().recievedShopUpgrades.Add("c");
		PlayerShopManager.I().upgradePoints = 2;
		View<UI_InfoDialog>("scrollingText=t t:T wd=w");
		View<UI_PlayerShopCatalog>("tokenText=n tokenIcon=i rewardlbh=l{btn:I,G btn/name:T btn/name/name:T btn/dim btn/dim_purchased btn/purchased btn/costBg:C}", p => p.tto = new TutorialTextObject { text = new TextObject() });
		var catalog = Open<UI_PlayerShopCatalog>();
		catalog.Init();
		UnityEngine.Transform Line(int i) => Row(catalog.rewardlbh, i);
		Equal(("2 tokens", "a!", "unlock", "2"), (catalog.tokenText.text, Str(Line(0)), Line(0).GetComponentInChildren<ToolTippableUI>().aButton, Str(Line(0), "btn/costBg")));
		True(IsOpen<UI_TutorializedText>() && PlayerShopManager.I().didUpgradeTut);
		True(On(Line(1), "btn/dim") && !On(Line(0), "btn/dim"));
		True(On(Line(2), "btn/purchased") && !On(Line(2), "btn/costBg"));
		Pick(catalog.rewardlbh, 2);
		False(IsOpen<UI_ConfirmationDialog>() || IsOpen<UI_ErrorTip>());
		Pick(catalog.rewardlbh, 1);
		Equal("You need to unlock '<color=#FFC02B>a!</color>' first!", Error());
		Pick(catalog.rewardlbh, 0);
		Equal("Spend 2 upgrade points on <color=#FFC02B>a!</color>?", UI_ConfirmationDialog.instance.text.text);
		UI_ConfirmationDialog.instance.Yes();
		Equal(0, PlayerShopManager.I().upgradePoints);
		True(BadgeManager.I().recievedShopUpgrades.Contains("a") && IsOpen<UI_InfoDialog>() && On(Line(0), "btn/purchased"));
		Pick(catalog.rewardlbh, 1);
		Equal("You don't have enough upgrade points!", Error());
		UI_InfoDialog.instance.BeginInstantClose();
		Frames(8);
		True(CancelCloses(catalog));
	}
}
