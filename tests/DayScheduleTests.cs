/*
 * Checks the first day preset's chunk lookup by tick, its linear fades, and how a chunk picks or
 * blends its lighting from a lights-on value once a lighting system exists.
 */
using UnityEngine;
using Xunit;
using Chunk = DaySchedule.DayChunk;

public class DayScheduleTests : ScenePathTest
{
	static DaySchedule Sunny => DataLibrary.Get().dayPresets[0];

	[Fact]
	public void GetCurrent_AndFades()
	{
		Assert.Equal((0, 1, -1, 0), (Sunny.GetCurrent(600), Sunny.GetCurrent(1199), Sunny.GetCurrent(1300), Sunny.GetCurrent(100)));
		Chunk c = Sunny.chunks[1];
		// The fades move a quarter for every 30 ticks: 0.5 at the edge tick and 0.75 thirty ticks
		// inside it.
		Assert.Equal((0.5f, 0.75f, 0.5f, 0.75f), (c.FadeInValue(600), c.FadeInValue(630), c.FadeOutValue(1200), c.FadeOutValue(1170)));
	}

	[Fact]
	public void Setting_BlendsByLightsOn()
	{
		Chunk c = Sunny.chunks[1];
		LightingSettings day = c.setting, lamps = c.interior_artificialLighting;
		Assert.Same(day, c.Setting(0.5f));
		new GameObject("lighting").AddComponent<LightingSystem>();
		Assert.Equal((day, lamps), (c.Setting(0.1f), c.Setting(0.95f)));
		LightingSettings mid = c.Setting(0.25f);
		Assert.Equal((1.5f, FogMode.Linear, 20f), (mid.lightIntensity, mid.fogMode, mid.fogStartDistance));
		// Setting(0.75f) runs before mid's fields are read, so a match here shows that both blends
		// write one shared object.
		Assert.Equal((mid, 2.5f, FogMode.Linear, 40f), (c.Setting(0.75f), mid.lightIntensity, mid.fogMode, mid.fogStartDistance));
		Assert.All(c.FullParticles(), p => Assert.Equal(0, p.amount));
	}
}
