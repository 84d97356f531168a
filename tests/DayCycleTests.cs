/*
 * Runs new games through the end of a day and into the next, and through what happens while the
 * clock runs. The helpers set the clock and place a thing just ahead of the player in a scene.
 * They also put a bed in the house and go to bed at 23:00, clicking past the summary. The tests
 * cover the bed's prompts and summaries, the morning ending a sleepless night, the night's
 * challenges, the ooblet summary's herds, gleamy herds, coop work, accessory shedding,
 * reconstitooter slurry and farm forage.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The day ends and the next begins: the bed (or the late night running into morning) opens the day's
/// summary, its Done and the ooblet summary's OK begin the next day; and what runs as the clock ticks.</summary>
public class DayCycleTests : GameTest
{
    static GameManager Game => GameManager.I();

    /// <summary>A new game in play, the day-one recipe known as New Game makes it.</summary>
    static void NewFarm()
    {
        InPlay();
        ItemLibrary.Get().allRecipes[0].Unlock();
    }

    static void At(int tick)
    {
        Game.ticksAsFloat = Game.timeOfDayInTicks = tick;
    }

    /// <summary>In that scene, as it holds them: its camera and, just ahead of the player, the thing.</summary>
    static T Ahead<T>(SceneTag scene) where T : MonoBehaviour
    {
        // The Cola event chain is marked done before going to the scene.
        EventChain_Cola_A.SetES(EventChain_Cola_A.EventState.done);
        GoTo(scene);
        Playing();
        var thing = new GameObject(typeof(T).Name);
        // The object is kept inactive while its components are added. They start only when the
        // caller activates it, after setting any fields.
        thing.SetActive(false);
        // It is placed one unit along the player's forward, where it becomes what the player is
        // looking at.
        thing.transform.position = Player.instance.transform.position + Player.instance.transform.forward;
        T t = thing.AddComponent<T>();
        thing.AddComponent<Interactable>();
        return t;
    }

    /// <summary>The player's bed in their house, as the house holds it.</summary>
    static void Bed()
    {
        Ahead<SleeperBed>(SceneTag.playerHouse).gameObject.SetActive(true);
        // Two short frames let the player's look settle on the bed before any press.
        Frames(2, 0.05f);
    }

    /// <summary>The summary's rows shown one by one, then its Done.</summary>
    static void SummaryDone()
    {
        Frames(80);
        Click("UIManager/UI/UI_DaySummary/done");
    }

    /// <summary>To bed at 23:00, and the summary's Done.</summary>
    static void ToBed()
    {
        At(23 * 60);
        Press("Context1");
        SummaryDone();
    }

    [Fact]
    public void TheBed_AtBedtime_OpensTheDaySummary_WhoseDoneBeginsTheNextDay()
    {
        NewFarm();
        // A watered caroot at 1.5 days is planted, ripe after the night. Energy is lowered to 12
        // to see the night refill it.
        var tile = TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, new Vector3(2, 0, 2), true);
        tile.status = TileStatus.farm;
        var crop = TileStuff.TileManager.I().FindOrCreateFarmTile(tile);
        (crop.seed, crop.daysGrown, crop.watered) = ((SeedItem)Item("CarootSeed"), 1.5f, true);
        InventoryManager.I().currentPlayerEnergy = 12;
        Bed();
        // Before bedtime the bed only says it is not sleepy, and pressing it opens no summary.
        Assert.Equal(new[] { "simple", "I'm not sleepy yet" }, InputController.I().lookingAt.FetchHeaders());
        Press("Context1");
        Frames(10, 0.05f);
        Assert.Null(Opened<UI_DaySummary>());

        // At 22:30 the prompt becomes "Go to sleep".
        At(22 * 60 + 30);
        Frames(2, 0.05f);
        Assert.Equal("Go to sleep", InputController.I().lookingAt.FetchHeaders()[1]);
        Press("Context1");
        Frames(10, 0.05f);
        Assert.NotNull(Opened<UI_DaySummary>());
        // The clock holds at the sleep tick in the cutscene_noFrame state until the ooblet
        // summary's Done.
        int asleepAt = Game.timeOfDayInTicks;
        SummaryDone();
        Assert.Equal((GameManager.GameState.cutscene_noFrame, asleepAt), (Game.currentState, Game.timeOfDayInTicks));
        Click("UIManager/UI/UI_OobletSummary/done");

        // After both summaries: the day counter is 1 (shown as Day 2), one overnight sleep is
        // counted, the clock is at morning, the state is normal and energy is refilled.
        Assert.Equal((1, 1, GameManager.morningTick, GameManager.GameState.normal), (Game.day, Game.overnightSleepCounter, Game.timeOfDayInTicks, Game.currentState));
        Assert.Equal(NumberLibrary.PlayerEnergySize(false), InventoryManager.I().currentPlayerEnergy);
        Assert.Equal("Day 2", Opened<UI_EnergyHUD>().day.text);
        Frames(2, 0.05f);
        // Two frames later the crop is ripe.
        Assert.True(crop.IsRipe());
    }

    [Fact]
    public void UpAllNight_TheMorningEndsTheDay()
    {
        NewFarm();
        // One tick before morning, the running clock reaches morningTick and opens the summary
        // without sleep. The day still advances and the clock stays at morning.
        At(GameManager.morningTick - 1);
        Frames(30, 0.05f);
        Assert.NotNull(Opened<UI_DaySummary>());
        Assert.Equal(GameManager.morningTick, Game.timeOfDayInTicks);
        SummaryDone();
        Click("UIManager/UI/UI_OobletSummary/done");
        Assert.Equal((1, GameManager.morningTick), (Game.day, Game.timeOfDayInTicks));
    }

    [Fact]
    public void TheNightsChallenges_CookOnlyWhatIsKnown()
    {
        NewFarm();
        Bed();
        int cooks = 0;
        // Over six nights, every crafting challenge asks only for CarootSoup, the one known
        // recipe, and at least one comes up. The day counter ends at 6.
        for (int night = 0; night < 6; night++)
        {
            ToBed();
            Click("UIManager/UI/UI_OobletSummary/done");
            foreach (var c in QuestManager.I().dailyChallenges.Where(c => c.template.action == Stats.ActionType.craftItem_specific))
            {
                Assert.Equal("CarootSoup", c.quest.SubQuests()[0].item.name);
                cooks++;
            }
        }
        Assert.Equal(6, Game.day);
        Assert.NotEqual(0, cooks);
    }

    [Fact]
    public void TheOobletSummary_ListsTodaysHerds()
    {
        NewFarm();
        Bed();
        ToBed();
        var herds = RegionLog.Get(SceneTag.newBadgetown_whitebox).herdLogs;
        // Badgetown's four herds come in this order. Each holds herdSize ooblets of its first
        // ooblet's rarity and fills one of the summary's four rows.
        Assert.Equal(new[] { OobletSpecies.chickadingding, OobletSpecies.bee, OobletSpecies.mossbun, OobletSpecies.clickmoth }, herds.Select(h => h.ooblets[0].species));
        Assert.All(herds, h => Assert.Equal(RegionLog.herdSize, h.ooblets.Count(o => o.rarity == h.ooblets[0].rarity)));
        var rows = UI_OobletSummary.instance.lbh.uiList.items;
        Assert.Equal(4, rows.Length);
        Assert.Equal("Badgetown", rows[0].transform.Find("oobletRegion").GetComponent<ContainedText>().text);
        // The farm logs no herds.
        Assert.Empty(RegionLog.Get(SceneTag.playerFarm).herdLogs);
        Click("UIManager/UI/UI_OobletSummary/done");
    }

    [Fact]
    public void AGleamyDay_AllItsHerdsGleamy()
    {
        InPlay();
        // The true flag makes every herd gleamy: four herds of herdSize, all gleamy, with
        // Badgetown marked colourful.
        RegionLog.ResetHerds_STATIC(true);
        var today = WorldManager.I().GetTodaysOoblets();
        Assert.Equal(4 * RegionLog.herdSize, today.Count);
        Assert.All(today, o => Assert.Equal(OobletSpeciesData.SpeciesVariation.Rarity.gleamy, o.rarity));
        Assert.True(RegionLog.Get(SceneTag.newBadgetown_whitebox).colourfulHerds);
    }

    [Fact]
    public void AsTheClockTicks_CoopOobletsWork_AndFollowersShedWhatTheyCannotWear()
    {
        InPlay();
        var worker = new OobletStats { species = OobletSpecies.bee, NickName = "Bub", status = OobletStats.Status.oobcoop };
        var follower = new OobletStats { species = OobletSpecies.chickadingding, NickName = "Pip", status = OobletStats.Status.following };
        var wand = (OobletAccessory)Item("StarWand");
        follower.accessories.Add(wand);
        OobletManager.I().playerOoblets.Add(new PlayerOoblet(worker));
        OobletManager.I().playerOoblets.Add(new PlayerOoblet(follower));
        // Forty frames on, the coop ooblet has taken up wandering and the follower's wand is back
        // in the player's inventory.
        Frames(40, 0.05f);
        Assert.Equal(OobletJobType.wander, worker.job.jobType);
        Assert.Empty(follower.accessories);
        Assert.True(InventoryManager.PlayerInv().HasItem(wand));
    }

    [Fact]
    public void QueuedCans_BecomeSlurry_AsTheClockTicks()
    {
        InPlay();
        // The new reconstitooter's town project is marked done before the machine is made.
        TownProjectState.Get(TownProjects.TownProjectTag.reconstitooterNew).Status = TownProjects.TownProjectStatus.done;
        var machine = Ahead<NewReconstitooter>(SceneTag.newBadgetown_whitebox);
        (machine.identifier, machine.top) = ("town", machine.transform);
        machine.gameObject.SetActive(true);
        // Two trash items go into the hotbar, and Context2 queues a single processing entry.
        InventoryManager.I().SelectedHotbarItem().SetItemAndQuantity(Item("TrashItem"), 2);
        Frames(2, 0.05f);
        Press("Context2");
        Frames(10, 0.05f);
        var recon = RegionData.ReconstitooterData.Get("town");
        Assert.Single(recon.processingItems);
        // 110 more frames turn the entry into 5 slurry, which the HUD shows.
        Frames(110, 0.05f);
        Assert.Equal((5, 0), (recon.slurry, recon.processingItems.Count));
        Assert.Equal("5", UI_ReconstitooterHUD.instance.slurryNum.text);
    }

    [Fact]
    public void ANewFarm_HasBranchesAndRocksToForage_TheyStayTillTaken()
    {
        InPlay();
        var lying = Object.FindObjectsOfType<StaticPickup>();
        var log = RegionLog.Get(SceneTag.playerFarm).staticPickups;
        // One pickup lies on each growth hook, each a fallen branch or a nurny rock, the first at
        // (4, 0, 6).
        Assert.Equal(SceneInfo.Get(SceneTag.playerFarm).growthHooks.Length, lying.Length);
        Assert.All(log, p => Assert.Contains(p.pickupType, new[] { RegionLog.StaticPickupData.PickupType.fallenBranch, RegionLog.StaticPickupData.PickupType.nurnyRock }));
        Assert.Equal(new Vector3(4, 0, 6), log[0].spawned.transform.position);
        // After one is taken and the player leaves, the house has no pickups, and on return the
        // farm shows one fewer.
        log[0].spawned.ConsumeItem();
        GoTo(SceneTag.playerHouse);
        Assert.Empty(Object.FindObjectsOfType<StaticPickup>());
        GoTo(SceneTag.playerFarm);
        Assert.Equal(lying.Length - 1, Object.FindObjectsOfType<StaticPickup>().Length);
    }
}
