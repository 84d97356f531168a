/*
 * Builds Oobnet levers for chosen towers. A pull works only at the Mamoonia chain's after-cutscene
 * step and turns that tower on, and a new lever sets its handle from the saved tower state.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using Tower = OobnetSignal.Tower;

public class OobnetLeverTests : SpawnedPlayerTest
{
	public OobnetLeverTests() => GameManager.I().CreateEventChains();

	static OobnetLever Lever(Tower tower) => Build<OobnetLever>(l =>
	{
		l.leverTag2 = tower;
		// The handle is the lever's own transform, so its angle can be read directly.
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
		OobnetLever on = Lever(Tower.tippyTop), off = Lever(Tower.nullwhere);
		// A flipped lever reads 50 degrees and an unflipped one 310, checked to two decimal
		// places.
		Equal(50f, on.handle.localEulerAngles.x, 2);
		Equal(310f, off.handle.localEulerAngles.x, 2);
		Equal((true, false), ((bool)Call(on, "isFlipped"), (bool)Call(off, "isFlipped")));
	}
}
