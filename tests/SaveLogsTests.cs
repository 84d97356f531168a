/*
 * Sets state in the farm and town region logs, the statistics, owned ooblets and the mailbox,
 * saves and loads, then checks each value back. The farm's pickup kinds are recorded before the
 * save so the loaded list can be compared in order.
 */
using UnityEngine;
using Xunit;
using Pickup = RegionLog.StaticPickupData;

/// <summary>What a save keeps of the regions' pickups, the statistics, the badges and the mailbox.</summary>
public class SaveLogsTests : GameTest
{
    [Fact]
    public void ASave_KeepsTheRegionsPickups_TheStatisticsAndBadges_AndTheLetters()
    {
        InPlay();
        var farm = RegionLog.Get(SceneTag.playerFarm).staticPickups;
        // The first farm pickup is consumed before kinds is read. The loaded farm must still list
        // the same kinds in the same order and have one StaticPickup in the scene per entry.
        farm[0].spawned.ConsumeItem();
        var kinds = farm.ConvertAll(p => p.pickupType);
        RegionLog town = RegionLog.Get(SceneTag.newBadgetown_whitebox);
        // Two town pickups are added: trash on hook 1 and a Caroot on hook 2. The loaded town must
        // hold exactly these two with daysSinceMysteryCan still 1.
        town.staticPickups.Add(new Pickup { pickupType = Pickup.PickupType.trash, useHook = true, hook = 1 });
        town.staticPickups.Add(new Pickup { item = Item("Caroot"), useHook = true, hook = 2 });
        town.daysSinceMysteryCan = 1;
        // Logging 1000 money earned is expected to win the gummyEarner badge, which is checked
        // after the load.
        Stats.Statistics.I().LogAction(Stats.ActionType.moneyEarned, 1000);
        Stats.Statistics.I().LogCollectionOfItem(Item("FloppyHat"));
        Stats.LoggedOoblet.LogOwned(new OobletStats { species = OobletSpecies.bee });
        var gift = new SentMail.MailGift { items = new[] { new ItemLibrary.ItemAndAmount(Item("CarootSoup"), 2) } };
        WorldManager.I().mailbox.Add(new SentMail { mailTemplate = Resources.Load<SendableMailData>("Mail/WelcomeLetter"), customGift = gift });
        SavedAndLoadedBack();

        Assert.Equal(kinds, RegionLog.Get(SceneTag.playerFarm).staticPickups.ConvertAll(p => p.pickupType));
        Assert.Equal(kinds.Count, Object.FindObjectsOfType<StaticPickup>().Length);
        town = RegionLog.Get(SceneTag.newBadgetown_whitebox);
        Assert.Equal((2, Pickup.PickupType.trash, 1, "Caroot", 1), (town.staticPickups.Count, town.staticPickups[0].pickupType, town.staticPickups[0].hook, town.staticPickups[1].item?.name, town.daysSinceMysteryCan));
        Assert.Equal((1000, true, true), (Stats.Statistics.I().GetCountOfAction(Stats.ActionType.moneyEarned), Stats.Statistics.I().PlayerHasOwnedThis(Item("FloppyHat")), Stats.LoggedOoblet.OobletHasOwned(OobletSpecies.bee)));
        Assert.True(Badges.BadgeManager.I().BadgeIsGot(Badges.BadgeTag.gummyEarner));
        SentMail letter = Assert.Single(WorldManager.I().mailbox);
        // The single letter must come back with its WelcomeLetter template and its custom gift of
        // 2 CarootSoup.
        Assert.Equal(("WelcomeLetter", "CarootSoup", 2), (letter.mailTemplate?.name, letter.customGift.items[0].itm?.name, letter.customGift.items[0].amount));
    }
}
