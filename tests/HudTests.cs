/*
 * Drives the HUD through a game in play by setting manager state directly and advancing frames. It
 * then reads the labels, active flags and positions that the panels produce.
 */
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The game's HUD in a game in play: the effects, the wallet in shops, the quest section, the clock and the
/// energy meter, the quest steps.</summary>
public class HudTests : GameTest
{
    static GameManager Game => GameManager.I();
    static InventoryManager Inv => InventoryManager.I();

    static string Text(GameObject go) => go.GetComponentInChildren<TMP_Text>().text;

    [Fact]
    public void Effects_ShowTheirTimeLeft_AndTheWalletOnlyInAShop()
    {
        InPlay();
        // A duration of 75 seconds reads as 01:15, and a value of 20 reads as +20% speed.
        Inv.playerEffectSlots[3] = new HarvestedItem.PlayerEffect { value = 20, duration = 75, isNotNull = true };
        // An effect flagged as present with no value or duration draws an empty pill; slot 4,
        // never set, stays hidden.
        Inv.playerEffectSlots[5] = new HarvestedItem.PlayerEffect { isNotNull = true };
        Frames(1, 0.05f);
        var hud = Opened<UI_GameHUD>();
        Assert.Equal(("+20% speed<color=#2b2639>(01:15)</color>", "", false), (Text(hud.pills[3]), Text(hud.pills[5]), hud.pills[4].activeSelf));
        Assert.Equal(90f, ((RectTransform)hud.pillsGrp.transform).sizeDelta.y);
        Assert.False(hud.moneyGrp.activeSelf);

        Inv.money = 1200;
        // The wallet shows only in the shop scene, with the money written in Gummies.
        GoTo(SceneTag.playerShop);
        hud = Opened<UI_GameHUD>();
        Assert.Equal((true, "1200 Gummies"), (hud.moneyGrp.activeSelf, hud.playerMoney.text));
        GoTo(SceneTag.playerFarm);
        Assert.False(Opened<UI_GameHUD>().moneyGrp.activeSelf);
    }

    [Fact]
    public void AFancyQuest_ShowsItsStepsOnTheHud_TheNextOneMarked_AndTheToggleHidesTheQuests()
    {
        InPlay();
        Assert.Null(Opened<UI_QuestHUD>());
        QuestStatus quest = QuestManager.I().BeginQuest(Resources.Load<QuestData>("Quests/SettleIn"));
        Frames(2, 0.05f);
        var steps = Opened<UI_QuestHUD>().questRequirements.uiList.items;
        Assert.True(steps[0].transform.Find("current").gameObject.activeSelf);

        // Cleaning up trash completes the first step, and one weed counts toward the second step's
        // three.
        Stats.Statistics.I().LogAction(Stats.ActionType.cleanedUpTrash);
        Stats.Statistics.I().LogAction(Stats.ActionType.tileWeeded);
        // The quest HUD is refreshed by hand, so the change shows without waiting for frames.
        UI_QuestHUD.TryRefreshQUestHUD();
        steps = Opened<UI_QuestHUD>().questRequirements.uiList.items;
        Assert.Equal("Pull weeds 1/3", steps[1].GetComponentInChildren<TMP_Text>().text);
        Assert.True(steps[0].transform.Find("check").gameObject.activeSelf && steps[1].transform.Find("current").gameObject.activeSelf);
        Assert.False(steps[2].transform.Find("current").gameObject.activeSelf);

        GoTo(SceneTag.newBadgetown_whitebox);
        var hud = Opened<UI_GameHUD>();
        Assert.Equal("hide", Text(hud.hudQuests_tt.gameObject));
        // The section starts shown, with its tooltip offering hide; the toggle slides it off
        // screen.
        Press("QuestToggle");
        Frames(6, 0.05f);
        Assert.Equal("show", Text(hud.hudQuests_tt.gameObject));
        Near(hud.hudQuests_offScreen.position, hud.hudQuests.transform.parent.position);
        // In dialogue the toggle is ignored, so the tooltip still reads show.
        Game.TransitionState(GameManager.GameState.dialogue);
        Press("QuestToggle");
        Assert.Equal("show", Text(hud.hudQuests_tt.gameObject));
    }

    [Fact]
    public void TheClock_ShowsTheDayTimeAndWeather_AndTheEnergyLeft()
    {
        InPlay();
        var hud = Opened<UI_EnergyHUD>();
        Inv.currentPlayerEnergy = 25;
        Game.todayTag = GameManager.DayTag.snowy;
        // Both tick fields are set together so the clock sees one time; 1260 ticks on a snowy day
        // shows the night weather icon with the hand at 45 degrees.
        Game.ticksAsFloat = Game.timeOfDayInTicks = 1260;
        Frames(1, 0.001f);
        Assert.Equal(("Day 1", "snowyNight"), (hud.day.text, hud.weather.sprite.name));
        // The modulo folds an angle that rounds to 360 back to 0.
        Assert.Equal(45, (int)Mathf.Round(hud.clockHand.localEulerAngles.z + 360) % 360);
        Assert.Equal("25/100", hud.energyMeterrr.energyText.text);
    }

    [Fact]
    public void LateInTheEvening_SaysToSleepSoon_OncePerEvening()
    {
        InPlay();
        var hud = Opened<UI_EnergyHUD>();
        // At 1330 ticks the sleep-soon alert and its message appear.
        Game.ticksAsFloat = Game.timeOfDayInTicks = 1330;
        Frames(1, 0.001f);
        Assert.True(hud.sleepSoonAlert.activeSelf);
        Assert.Equal("Go to sleep soon so you won't be drowsy tomorrow", Opened<UI_BetterLittleAlert>().message.text);
        UI_BetterLittleAlert.instance.BeginInstantClose();
        Frames(2, 0.001f);
        Assert.Null(Opened<UI_BetterLittleAlert>());
        // Jumping to tick 30 brings up the sleepy alert instead.
        Game.ticksAsFloat = Game.timeOfDayInTicks = 30;
        Frames(1, 0.001f);
        Assert.True(hud.sleepyAlert.activeSelf);
    }
}
