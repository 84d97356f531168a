/*
 * Drives the player-shop upgrade catalog through one session. With one upgrade already received
 * and 2 upgrade points, it opens and initialises the panel and checks the token text and first
 * row. It also checks the tutorial the panel raises, then the dim and purchased markers. Picks
 * then walk the submit outcomes in order: an owned row does nothing, a row with a missing
 * prerequisite names it in an error, and an affordable row asks for confirmation and buys. The
 * order matters, since the purchase spends the points that the last pick finds missing.
 */
using Badges;
using UnityEngine;
using static Xunit.Assert;

public class UI_PlayerShopCatalogTests : CleanLogTest
{
	[Xunit.Fact]
	public void ListsUpgrades_SubmitChecksThenBuys()
	{
		BadgeManager.I().recievedShopUpgrades.Add("shopExtraShelf");
		// Exactly the first row's cost of 2, so the purchase below leaves 0 and the later pick of
		// row 1 fails on points instead of on its prerequisite.
		PlayerShopManager.I().upgradePoints = 2;
		var catalog = Open<UI_PlayerShopCatalog>();
		catalog.Init();
		Transform Line(int i) => Row(catalog.rewardlbh, i);
		Equal(("2 Upgrade Tokens", "Event Days", "unlock", "2"), (catalog.tokenText.text, Str(Line(0), "btn/name"), Line(0).GetComponentInChildren<ToolTippableUI>().aButton, Str(Line(0), "btn/costBg")));
		True(IsOpen<UI_TutorializedText>() && PlayerShopManager.I().didUpgradeTut);
		// Row 1 is dimmed while the first row, which its error names as required, is unbought.
		True(On(Line(1), "btn/dim") && !On(Line(0), "btn/dim"));
		True(On(Line(2), "btn/purchased") && !On(Line(2), "btn/costBg"));
		Pick(catalog.rewardlbh, 2);
		False(IsOpen<UI_ConfirmationDialog>() || IsOpen<UI_ErrorTip>());
		Pick(catalog.rewardlbh, 1);
		Equal("You need to unlock '<color=#FFC02B>Event Days</color>' first!", Error());
		Pick(catalog.rewardlbh, 0);
		Equal("Spend 2 upgrade points on <color=#FFC02B>Event Days</color>?", UI_ConfirmationDialog.instance.text.text);
		Tap(UI_ConfirmationDialog.instance, "box/yuh");
		Equal(0, PlayerShopManager.I().upgradePoints);
		True(BadgeManager.I().recievedShopUpgrades.Contains("shopEventDay") && IsOpen<UI_InfoDialog>() && On(Line(0), "btn/purchased"));
		Pick(catalog.rewardlbh, 1);
		Equal("You don't have enough upgrade points!", Error());
		// The info dialog from the purchase is closed and given frames to finish before Cancel is
		// tested on the catalog.
		UI_InfoDialog.instance.BeginInstantClose();
		Frames(8);
		True(CancelCloses(catalog));
	}
}
