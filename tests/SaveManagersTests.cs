/*
 * Sets many pieces of game state in play, round-trips them through SavedAndLoadedBack, then reads
 * each one back through the managers' own instances. The managers are fetched again after the
 * load, so the assertions read what the load produced rather than the objects edited before it.
 * Only plain values taken before saving are compared across the round trip: the drawn challenge's
 * fields and the joined find spots. The second test hooks sceneLoaded to supply a wallpaper object
 * before the player house scene does its setup.
 */
using Minigames;
using UnityEngine;
using Xunit;

/// <summary>What a save keeps of the player's shop, the house, the shops' stock, the wildlands and the arcade; the house
/// wears its kept decor when its scene loads.</summary>
public class SaveManagersTests : GameTest
{
    [Fact]
    public void ASave_KeepsTheShop_TheHouse_TheStock_TheWildlands_AndTheHighScores()
    {
        InPlay();
        PlayerShopManager shop = PlayerShopManager.I();
        (shop.playerShopLevel, shop.playerShopXP, shop.upgradePoints, shop.didUpgradeTut, shop.shopFlooring) = (2, 7, 1, true, (DecorativeItem)Item("PlankFlooring"));
        WorldItemManager.PlayerBuildingTemplate house = WorldItemManager.I().playerHouse;
        (house.repaired, house.wallpaperB) = (true, (DecorativeItem)Item("StripedWallpaper"));
        ShopManager.I().clothingShop.availableItems[1].DepleteBy(1);
        // A bee is made by RandomFollowBaby, then marked as in the wildlands and added to the
        // deposited list, so the save has exactly one deposited ooblet to keep.
        OobletStats left = OobletManager.I().RandomFollowBaby(true, OobletSpecies.bee, default, 3);
        left.status = OobletStats.Status.inWildlands;
        OobletManager.I().depositedOobletsInWildlands.Add(left);
        Random.InitState(5); // the challenge drawn is to find a hiding ooblet
        // Get(true) draws the challenge only after the seed is fixed, and c is kept so that its
        // type, seed, end day and ooblet can be compared with what loads back.
        WildlandsChallenge c = WildlandsChallenge.Get(true);
        c.completedIndexes = new[] { 2 };
        QuestManager.I().wildlandsBoxCell.SetItemAndQuantity(Item("CarootSeed"), 1);
        GameManager.I().overnightSleepCounter = 4;
        string burrow = Minigames.ArcadeBittleBurrow.ArcadeBittleBurrowManager.GetMinigameID();
        ArcadeMinigamesManager.I().AddHighScore(burrow, "Bo", 120, true);
        // usedFindSpots is captured as one joined string before saving, so after the load the list
        // is compared by content and order, not by reference.
        string spots = string.Join(",", QuestManager.I().usedFindSpots);
        SavedAndLoadedBack();

        shop = PlayerShopManager.I();
        Assert.Equal((2, 7, 1, true, "PlankFlooring"), (shop.playerShopLevel, shop.playerShopXP, shop.upgradePoints, shop.didUpgradeTut, shop.shopFlooring?.name));
        house = WorldItemManager.I().playerHouse;
        // Availability of Overalls is expected to be 0 after the clothing shop's entry at index 1
        // was depleted by one, so the test relies on that entry being Overalls with a single unit.
        Assert.Equal((true, "StripedWallpaper", 0), (house.repaired, house.wallpaperB?.name, ShopManager.I().clothingShop.Availability(Item("Overalls"))));
        OobletStats back = OobletManager.I().depositedOobletsInWildlands[0];
        // A non-null result from GetPlayerOobletByStats shows that the loaded deposited ooblet is
        // also registered as a player ooblet.
        Assert.True(back.species == OobletSpecies.bee && OobletManager.I().GetPlayerOobletByStats(back) != null);
        WildlandsChallenge loaded = QuestManager.I().wildlandsC;
        Assert.Equal((c.wildlandsChallengeType, c.questSeed, c.endsOnDay, 2), (loaded.wildlandsChallengeType, loaded.questSeed, loaded.endsOnDay, loaded.completedIndexes[0]));
        // The cast to a nullable species makes the tuple types match the ?. read, so a missing
        // hiding ooblet gives null and fails the comparison instead of throwing.
        Assert.Equal(((OobletSpecies?)c.ooblet, spots), (OobletManager.I().hidingWildlandsOoblet?.species, string.Join(",", QuestManager.I().usedFindSpots)));
        Assert.Equal(("CarootSeed", 4, 120), (QuestManager.I().wildlandsBoxCell.template?.name, GameManager.I().overnightSleepCounter, ArcadeMinigamesManager.I().GetHighScores(burrow)[0].score));
    }

    [Fact]
    public void TheHouse_WearsItsWallpaper_WhenItsSceneLoads()
    {
        InPlay();
        WorldItemManager.I().playerHouse.wallpaperB = (DecorativeItem)Item("StripedWallpaper");
        MeshRenderer wall = null;
        // On sceneLoaded the handler makes an object named wallpaperB with a MeshRenderer, giving
        // the house setup something to paint, and wall keeps that object for the assertion.
        System.Action<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> scene = (s, m) => wall = new GameObject("wallpaperB", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += scene;
        // The handler is removed in finally, so it cannot fire for scenes loaded later.
        try { GoTo(SceneTag.playerHouse); }
        finally { UnityEngine.SceneManagement.SceneManager.sceneLoaded -= scene; }
        // The renderer's last material is checked, and the striped wallpaper is expected to show
        // red there.
        Assert.Equal(Color.red, wall.materials[^1].color);
    }
}
