/*
 * Places the clock prefab with the game running in dialogue state. It checks the hand angle, day
 * label, weather sprite and sleep alerts against GameManager's clock. It also checks that the
 * bedtime popup shows once per day and in the current language.
 */
using UnityEngine;
using Xunit;

public class ModularClockTests : WorldAndArcadeTest
{
	// The clock as a scene holds it: the project's prefab, placed once the game runs.
	static ModularClock Clock()
	{
		GM.gameRunning = true;
		GM.currentState = GameManager.GameState.dialogue;
		return Object.Instantiate(Resources.Load<GameObject>("Prefabs/ModularClock")).GetComponent<ModularClock>();
	}

	[Fact]
	public void Clock_TurnsWithTheTime_ShowsDayAndWeather()
	{
		GM.todayTag = GameManager.DayTag.stormy;
		GM.timeOfDayInTicks = 1300;
		ModularClock clock = Clock();
		// The weather sprite is set at once from the day tag and the time, so a stormy day at 1300
		// ticks shows stormyNight.
		Assert.Equal("stormyNight", clock.weather.sprite.name);
		GM.ticksAsFloat = GM.timeOfDayInTicks = 360;
		GM.day = 3;
		GM.todayTag = GameManager.DayTag.gleamy;
		Frames(1);
		// At 360 ticks the hand points at 270 degrees. The label counts days from one, so day 3
		// reads "Day 4", and a gleamy day at this hour shows sunnyDay.
		Assert.Equal(270f, clock.clockHand.localEulerAngles.z, 2);
		Assert.True(clock.day.text == "Day 4" && clock.weather.sprite.name == "sunnyDay");
		GM.gameRunning = false;
		GM.timeOfDayInTicks = 1080;
		clock.timeOffset = 0.1f;
		Frames(1);
		// With gameRunning false the hand still follows timeOfDayInTicks, and timeOffset shifts
		// it: 1080 ticks with an offset of 0.1 reads 126 degrees.
		Assert.Equal(126f, clock.clockHand.localEulerAngles.z, 2);
	}

	[Fact]
	public void SleepAlerts_ShowAtBedtimeAndLateNight_PopupOncePerDay_InTheLanguage()
	{
		GM.timeOfDayInTicks = 1330;
		ModularClock clock = Clock();
		Frames(1);
		Assert.True(clock.sleepSoonAlert.activeSelf && !clock.sleepyAlert.activeSelf);
		Assert.Equal("Go to sleep soon so you won't be drowsy tomorrow", Opened<UI_BetterLittleAlert>().message.text);
		Opened<UI_BetterLittleAlert>().CloseImmediate();
		Frames(1);
		// Once closed, the popup does not come back at the same bedtime.
		Assert.Null(Opened<UI_BetterLittleAlert>());
		GM.timeOfDayInTicks = 60;
		Frames(1);
		Assert.True(clock.sleepyAlert.activeSelf && !clock.sleepSoonAlert.activeSelf);
		GM.timeOfDayInTicks = 400;
		Frames(1);
		LocalizedLibrary.runtimeTurnedOnLoc = true;
		GM.timeOfDayInTicks = 1330;
		Frames(1);
		// After the night passes through 60 and 400 ticks, the next bedtime shows the popup again,
		// this time in German.
		Assert.Equal("Geh bald schlafen, damit du morgen nicht müde bist", Opened<UI_BetterLittleAlert>().message.text);
	}
}
