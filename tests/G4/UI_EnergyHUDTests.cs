using UnityEngine;
using Xunit;

public class UI_EnergyHUDTests : G4Test
{
	readonly UI_EnergyHUD hud;

	public UI_EnergyHUDTests()
	{
		Libraries();
		View<UI_BetterLittleAlert>();
		Time.timeScale = 0f;
		Game.gameRunning = true;
		Game.day = 4;
		Inv.currentPlayerEnergy = 25;
		hud = Open<UI_EnergyHUD>(p => p.timeOffset = 0.25f);
	}

	static void At(int tick) { Game.ticksAsFloat = Game.timeOfDayInTicks = tick; Frames(1); }

	(int, string) Clock => ((int)Mathf.Round(hud.clockHand.localEulerAngles.z + 360) % 360, hud.weather.sprite.name);

	[Fact]
	public void Clock_ShowsTimeDayWeatherAndEnergy()
	{
		Assert.Equal((0.25f, "sunnyDay"), (hud.energyMeterrr.energyFill.transform.localScale.x, hud.weather.sprite.name));
		Game.todayTag = GameManager.DayTag.snowy;
		At(1260);
		Assert.Equal(((135, "snowyNight"), "Day 4"), (Clock, hud.day.text));
		Game.todayTag = GameManager.DayTag.rainy;
		Game.gameRunning = false;
		Game.timeOfDayInTicks = 720;
		Frames(1);
		Assert.Equal((270, "rainyDay"), Clock);
	}

	[Fact]
	public void Sleepy_AndSleepSoonAlertOncePerEvening()
	{
		At(30);
		Assert.Equal((true, false), (hud.sleepyAlert.activeSelf, hud.sleepSoonAlert.activeSelf));
		At(90);
		Assert.False(hud.sleepyAlert.activeSelf);
		At(1330);
		Assert.Equal((true, "Go to sleep soon so you won't be drowsy tomorrow"), (hud.sleepSoonAlert.activeSelf, UI_BetterLittleAlert.instance.message.text));
		UI_BetterLittleAlert.instance.BeginInstantClose();
		At(1330);
		Assert.True(UI_BetterLittleAlert.instance == null);
		At(600);
		At(1330);
		Assert.False(UI_BetterLittleAlert.instance == null);
	}
}
