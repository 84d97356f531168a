/*
 * Runs a new game frame by frame. The coop test lays weeds and crops on tiles in and out of a
 * coop's area, then checks that only tiles in the area change and that its crops carry a growth
 * bonus into the next day. The lighting tests switch the day tag while the clock runs. The save
 * test records names before SavedAndLoadedBack and compares them with what loads back.
 */
using TileStuff;
using UnityEngine;
using Xunit;

/// <summary>In a new game in play: the coop's ooblets at work in its area, the lighting of a gleamy day, and
/// what a save keeps of the quests.</summary>
public class CoopLightingAndQuestSaveTests : GameTest
{
    static GameManager Game => GameManager.I();

    [Fact]
    public void TheCoopsOoblet_ClearsWatersAndHarvests_InItsArea_WhoseCropsGetItsBonus()
    {
        ACoopWithABee(out TileData at, out OobletStats bee);
        // Offsets are taken from the coop's tile. One tile away lies inside the area and four
        // tiles east lies outside it.
        TileData Near(int x, int z) => TileManager.I().GetTile(SceneTag.playerFarm, at.position + new Vector3(x, 0, z), true);
        TileObject_Farm Crop(TileData tile, float grown)
        {
            // The tile is made a farm tile before its farm data is filled. A crop at 0 days is
            // left for watering and one at 9 for harvest.
            tile.status = TileStatus.farm;
            (tile.FarmData().seed, tile.FarmData().daysGrown) = ((SeedItem)Item("CarootSeed"), grown);
            return tile.FarmData();
        }
        TileData weedy = Near(1, 0), far = Near(4, 0);
        weedy.BecomeWeedy(true);
        far.BecomeWeedy(true);
        TileObject_Farm dry = Crop(Near(-1, 0), 0f), ripe = Crop(Near(0, 1), 9f);
        // Forty one-second frames give the bee time to clear, water and harvest.
        Frames(40, 1f);

        Assert.Equal(OobletStats.Status.oobcoop_new, bee.status);
        Assert.Equal((false, true, true, true), (weedy.IsWeedy(), far.IsWeedy(), dry.watered, ripe.seed == null));
        Assert.Contains(Object.FindObjectsOfType<PickupSpawner.Pickup>(), p => p.item == Item("Caroot"));
        // One tick before morning, the running clock ends the day and opens both summaries, whose
        // Done buttons start the next day.
        Game.ticksAsFloat = Game.timeOfDayInTicks = GameManager.morningTick - 1;
        Frames(200, 0.05f);
        Click("UIManager/UI/UI_DaySummary/done");
        Click("UIManager/UI/UI_OobletSummary/done");
        // The watered crop's bonus of 20 gives 1.2 days of growth for one night.
        Assert.Equal((20, 1.2f), (dry.growthBonus, dry.daysGrown));
    }

    [Fact]
    public void AGleamyDay_IsLitByItsOwnPreset()
    {
        InPlay();
        var light = new GameObject("light", typeof(LightingSystem)).GetComponent<LightingSystem>();
        // The clock is set to noon and the day tag is switched while running, so the lighting must
        // change on its own.
        Game.ticksAsFloat = Game.timeOfDayInTicks = 12 * 60;
        Frames(2, 0.05f);
        Game.SetTodayTag(GameManager.DayTag.gleamy);
        Frames(30, 0.05f);
        // After thirty frames, the shown light matches the Gleamy preset's colour.
        Assert.Equal(Resources.Load<LightingSettings>("Lighting/Gleamy").lightColor, light.shown.lightColor);
    }

    [Fact]
    public void AGleamyDay_EndsWithItsNight()
    {
        InPlay();
        Game.SetTodayTag(GameManager.DayTag.gleamy);
        // A fixed seed makes the next day's tag the same on every run; with this seed it comes out
        // sunny.
        Random.InitState(1);
        Game.ticksAsFloat = Game.timeOfDayInTicks = GameManager.morningTick - 1;
        Frames(80);
        Click("UIManager/UI/UI_DaySummary/done");
        Click("UIManager/UI/UI_OobletSummary/done");
        Assert.Equal(GameManager.DayTag.sunny, Game.todayTag);
    }

    [Fact]
    public void ASave_KeepsTheBegunQuests_TheChallengesProgress_AndTheBoardsOrders()
    {
        InPlay();
        QuestManager.I().BeginQuest(Resources.Load<QuestData>("Quests/SettleIn"));
        // Two weeded tiles are logged, so after loading the begun quest's second step reads 2.
        Stats.Statistics.I().LogAction(Stats.ActionType.tileWeeded, 2);
        QuestStatus challenge = QuestManager.I().dailyChallenges[1].quest;
        challenge.progress[0] = 1;
        QuestBoardQuest.FillBoard(false);
        QuestBoardQuest order = WorldManager.I().questBoardQuests[1];
        order.Accept();
        // The names are kept as strings so they can be compared with what loads back.
        string[] saved = { QuestManager.I().dailyChallenges[1].template.name, challenge.subQuests[0].item?.name, order.wanted_itm[0].name };
        SavedAndLoadedBack();

        QuestStatus quest = QuestManager.I().quests[0];
        Assert.Equal(("SettleIn", 2), (quest.data.name, quest.progress[1]));
        QuestManager.DailyChallenge loaded = QuestManager.I().dailyChallenges[1];
        Assert.Equal((saved[0], saved[1], 1), (loaded.template.name, loaded.quest.subQuests[0].item?.name, loaded.quest.progress[0]));
        QuestBoardQuest kept = WorldManager.I().questBoardQuests[1];
        // The board keeps its three orders, and the accepted one keeps its item and payment.
        Assert.Equal((3, true, saved[2], order.payment), (WorldManager.I().questBoardQuests.Count, kept.accepted, kept.wanted_itm[0].name, kept.payment));
    }
}
