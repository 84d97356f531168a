using UnityEngine;
using Xunit;
using Chunk = DaySchedule.DayChunk;

public class DayScheduleTests : G0Test
{
	[Fact]
	public void GetCurrent_AndFades()
	{
		var s = New<DaySchedule>();
		s.chunks = new[] { new Chunk { start = 600, end = 1200, fadeInEnd = 60, fadeOutBegin = -60 }, new Chunk { start = 1200, end = 1800 } };
		Assert.Equal((0, 0, 1, -1), (s.GetCurrent(600), s.GetCurrent(1200), s.GetCurrent(1201), s.GetCurrent(100)));
		Chunk c = s.chunks[0];
		Assert.Equal((0.5f, 0.75f, 0.5f, 0.75f), (c.FadeInValue(600), c.FadeInValue(630), c.FadeOutValue(1200), c.FadeOutValue(1170)));
	}

	[Fact]
	public void Setting_BlendsByLightsOn()
	{
		LightingSettings day = New<LightingSettings>(), lamps = New<LightingSettings>();
		(day.lightIntensity, day.fogMode, day.fogStartDistance, lamps.lightIntensity, lamps.fogStartDistance) = (1f, FogMode.Linear, 10f, 3f, 50f);
		var c = new Chunk { setting = day, interior_artificialLighting = lamps };
		Assert.Same(day, c.Setting(0.5f));
		new GameObject("lighting").AddComponent<LightingSystem>();
		Assert.Equal((day, lamps), (c.Setting(0.1f), c.Setting(0.95f)));
		LightingSettings mid = c.Setting(0.25f);
		Assert.Equal((1.5f, FogMode.Linear, 20f), (mid.lightIntensity, mid.fogMode, mid.fogStartDistance));
		Assert.Equal((mid, 2.5f, FogMode.Off, 20f), (c.Setting(0.75f), mid.lightIntensity, mid.fogMode, mid.fogStartDistance));
		Assert.All(c.FullParticles(), p => Assert.Equal(0, p.amount));
	}
}
