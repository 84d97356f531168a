/*
 * Opens the Grumboire book from normal play and checks its pages. Dot and Tab read the x scale of
 * a pagination dot and of a tab, which grow to mark the current page. The tests cover switching
 * pages by tab and by NavigateTab, the page number and recolour, the energy meter, and the hotbar
 * item on close. They also cover reopening on the last page and what the friends, badges and
 * almanac pages list.
 */
using UnityEngine;
using Xunit;
using G = UILibrary.GrumboirePage;
using M = UI_GrumboireModal;

public class UI_GrumboireModalTests : PocketsAndListsTest
{
	const string Book = "UIManager/UI/UI_GrumboireModal/";
	readonly M modal;

	public UI_GrumboireModalTests()
	{
		Playing();
		Press("Grumboire");
		modal = M.instance;
		// The book is given three frames to open before any page is used.
		Frames(3);
	}

	float Dot(int i) => modal.pagination.items[i].transform.GetChild(0).localScale.x;
	float Tab(string page) => GameObject.Find(Book + "tabs/" + page).transform.localScale.x;

	[Fact]
	public void OnePage_ByTabOrNext_NumberAndColour()
	{
		Click(Book + "tabs/friends");
		var friends = UI_AlmanacFriends.instance;
		Assert.Equal(("Frenz!", 1.2f), (modal.frenzLabel.text, Tab("friends")));
		Click(Book + "tabs/badges");
		// Opening badges destroys the friends page and shrinks its tab back to 1.
		Assert.Equal((true, true, 1.2f, 1f), (friends == null, (bool)UI_GrumboireBadges.instance, Tab("badges"), Tab("friends")));
		Tilt("NavigateTab", 1);
		// Tilting NavigateTab forward from badges opens the almanac, page 5. That enlarges the
		// fifth dot to 2 and sets recolourMaterial to the almanac colour; tilting back returns to
		// badges, page 4.
		Assert.Equal(("5", 2f, 1f, modal.pageColours[(int)G.almanac], true), (modal.pageNumber.text, Dot(4), Dot(3), modal.recolourMaterial.color, (bool)UI_GrumboireAlmanac.instance));
		Tilt("NavigateTab", -1);
		Assert.Equal(("4", modal.pageColours[(int)G.badges], true), (modal.pageNumber.text, modal.recolourMaterial.color, (bool)UI_GrumboireBadges.instance));
	}

	[Fact]
	public void Meter_CloseHoldsTheHotbarItem_OpenLastReturns()
	{
		Transform hand = PlayerPlaced().hand;
		Click(Book + "tabs/badges");
		modal.ShowMeter();
		Frames(4);
		Assert.Equal(1f, modal.GetComponentInChildren<EnergyMeter>().GetComponent<CanvasGroup>().alpha);
		// A berry put in the first hotbar cell shows in the player's hand when the book closes.
		InventoryManager.PlayerInv().itms[0].SetItemAndQuantity(Item("WildBerries"), 1);
		Press("Cancel");
		Assert.True(modal.closing && hand.Find("wildBerries"));
		Frames(10);
		Press("Grumboire");
		// Reopening shows badges again, the last page that was open.
		Assert.True(UI_GrumboireBadges.instance && !M.ClosingOrClosed());
	}

	[Fact]
	public void Pages_FriendsMet_BadgesEarnedOrOnTheirWay_SpeciesSeen()
	{
		(NPCStatus.Get(NPCName.polt).met, NPCStatus.Get(NPCName.polt).friendshipPoints) = (true, 100);
		Stats.LoggedOoblet.LogSeen(new OobletStats { species = OobletSpecies.bee });
		Click(Book + "tabs/friends");
		var friend = Row(UI_AlmanacFriends.instance.friendsList, 0);
		// Polt, met with 100 points, is the one friend listed, at level 1, and the no-friends note
		// is hidden.
		Assert.Equal((1, "Polt", "level 1", false), (UI_AlmanacFriends.instance.friendsList.uiList.items.Length, Text(friend.Find("name")), Text(friend.Find("level")), UI_AlmanacFriends.instance.noFriends.activeSelf));
		Stats.Statistics.I().LogAction(Stats.ActionType.moneyEarned, 1200);
		// 1200 gummies earned shows Gummy Earner at 1000/1000 in white, while 7 harvests show
		// Harvester at 7/25 in the not-earned colour.
		Stats.Statistics.I().Log(Stats.ActionType.harvestCrop_specific, 7, Item("WildBerries"), 0);
		Click(Book + "tabs/badges");
		var badges = UI_GrumboireBadges.instance;
		Assert.Equal(new[] { "Gummy Earner 1000/1000 badge_gummyEarner", "Planter 0/10 badge_planter", "Harvester 7/25 badge_harvester" },
			System.Array.ConvertAll(badges.badgeList.uiList.items, b => Text(b.transform.Find("name")) + " " + Text(b.transform.Find("progress")) + " " + b.transform.Find("graphic").GetComponent<UnityEngine.UI.Image>().sprite.name));
		Assert.Equal((Color.white, badges.notEarnedColor), (Row(badges.badgeList, 0).Find("graphic").GetComponent<UnityEngine.UI.Image>().color, Row(badges.badgeList, 2).Find("graphic").GetComponent<UnityEngine.UI.Image>().color));
		Click(Book + "tabs/almanac");
		var almanac = UI_GrumboireAlmanac.instance;
		// The bee, logged as seen, is named, and the next species shows "?". The bee has three
		// info rows starting with its species, while selecting the unseen one leaves the info list
		// empty.
		Assert.Equal(("Bee", "?", 3), (Row(almanac.oobletList.list, 0).GetComponentInChildren<ContainedText>().text, Row(almanac.oobletList.list, 1).GetComponentInChildren<ContainedText>().text, almanac.infoList.uiList.items.Length));
		Select(almanac.oobletList.list, 1);
		Assert.Empty(almanac.infoList.uiList.items);
		Select(almanac.oobletList.list, 0);
		Assert.Equal("species: Bee", Row(almanac.infoList, 0).GetComponentInChildren<ContainedText>().text);
	}
}
