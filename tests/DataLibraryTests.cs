/*
 * Checks DataLibrary's avoidance bands for nav agents and the lookup of a lighting preset by
 * weather and place.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Day = GameManager.DayTag;
using Level = DataLibrary.AvoidanceLevel;

public class DataLibraryTests : ScenePathTest
{
	[Fact]
	public void Avoidance_BandsKeptUnlessForced()
	{
		Assert.Equal(3, new GameObject("player").AddComponent<Player>().navMeshAgent.avoidancePriority);
		var agent = new GameObject("npc").AddComponent<NavMeshAgent>();
		agent.avoidancePriority = 10;
		// walkingNPC leaves a set priority of 10 in place. ooblet moves it into 44 to 63, and the
		// forced nudgeableNPC call moves it into 24 to 43.
		DataLibrary.SetAgentAvoidance(agent, Level.walkingNPC);
		Assert.Equal(10, agent.avoidancePriority);
		DataLibrary.SetAgentAvoidance(agent, Level.ooblet);
		Assert.InRange(agent.avoidancePriority, 44, 63);
		DataLibrary.SetAgentAvoidance(agent, Level.nudgeableNPC, true);
		Assert.InRange(agent.avoidancePriority, 24, 43);
	}

	[Fact]
	public void LightingPreset_ByWeatherAndPlace_ElseTheFirst()
	{
		// Rainy with no place tag falls back to the first preset, SunnyDay.
		Assert.Equal(("SnowyInterior", "SunnyDay"), (Data.GetLightingPresetByTags(Day.snowy, LightingSceneTag.interior).name, Data.GetLightingPresetByTags(Day.rainy, 0).name));
	}
}
