using UnityEngine;
using Xunit;
using static Xunit.Assert;
using Tower = OobnetSignal.Tower;

public class OobnetLeverTests : G2Test
{
	public OobnetLeverTests() => GameManager.I().CreateEventChains();

	static OobnetLever Lever(Tower tower) => Build<OobnetLever>(l =>
	{
		l.leverTag2 = tower;
		l.handle = l.transform;
	});

	[Fact]
	public void APullAtTheChainsStepTurnsTheTowerOn()
	{
		var lever = Lever(Tower.mamoonia);
		False(Use(lever, 0).HasAction());
		EventChain_Mamoonia.SetES(EventChain_Mamoonia.EventState.inTower_afterCutscene);
		Use(lever, 0);
		Equal(new[] { "towerSwitch" }, Played());
		True(OobnetSignal.GetTowerStates()[(int)Tower.mamoonia]);
		Equal(EventChain_Mamoonia.EventState.towerOn, EventChain_Mamoonia.GetES());
	}

	[Fact]
	public void AwakeShowsTheSavedState()
	{
		OobnetSignal.TurnOn(Tower.tippyTop);
		Equal(50f, Lever(Tower.tippyTop).handle.localEulerAngles.x, 2);
		Equal(310f, Lever(Tower.nullwhere).handle.localEulerAngles.x, 2);
	}
}
