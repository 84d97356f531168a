using UnityEngine;
using Xunit;

public class ModularClockTests : G1Test
{

	static ModularClock Clock()
	{
		GameObject go = Asleep("clock");
		var clock = go.AddComponent<ModularClock>();
		Fill(clock);
		GM.gameRunning = true;
		GM.currentState = GameManager.GameState.dialogue;
		go.SetActive(true);
		return clock;
	}

	[Fact]
	public void Clock_TurnsWithTheTime_ShowsDayAndWeather()
	{
		GM.todayTag = GameManager.DayTag.stormy;
		GM.timeOfDayInTicks = 1300;
		ModularClock clock = Clock();
		Assert.Equal("stormyNight", clock.weather.sprite.name);
		GM.ticksAsFloat = GM.timeOfDayInTicks = 360;
		GM.day = 3;
		GM.todayTag = GameManager.DayTag.gleamy;
		Frames(1);
		Assert.Equal(270f, clock.clockHand.localEulerAngles.z, 2);
		Assert.True(clock.day.text == "Day 3" && clock.weather.sprite.name == "sunnyDay");
		GM.gameRunning = false;
		GM.timeOfDayInTicks = 1080;
		clock.timeOffset = 0.1f;
		Frames(1);
		Assert.Equal(126f, clock.clockHand.localEulerAngles.z, 2);
	}

	[Fact]
	public void SleepAlerts_ShowAtBedtimeAndLateNight_PopupOncePerDay()
	{
		Data();
		CommonViews();
		GM.timeOfDayInTicks = 1330;
		ModularClock clock = Clock();
		Frames(1);
		Assert.True(clock.sleepSoonAlert.activeSelf && !clock.sleepyAlert.activeSelf);
		Assert.Equal("Go to sleep soon so you won't be drowsy tomorrow", Open<UI_BetterLittleAlert>().message.text);
		Open<UI_BetterLittleAlert>().CloseImmediate();
		Frames(1);
		Assert.Null(Open<UI_BetterLittleAlert>());
		GM.timeOfDayInTicks = 60;
		Frames(1);
		Assert.True(clock.sleepyAlert.activeSelf && !clock.sleepSoonAlert.activeSelf);
		GM.timeOfDayInTicks = 400;
		Frames(1);
		GM.timeOfDayInTicks = 1330;
		Frames(1);
		Assert.NotNull(Open<UI_BetterLittleAlert>());
	}
}
