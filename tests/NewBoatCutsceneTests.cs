/*
 * Plays the intro boat ride through the frame loop from start to finish. The scene objects that
 * the ride looks up by name are built first, and then BeginCutscene starts it. The checks follow
 * the ride as it sails, jumps to the island and is torn down after the fade.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class NewBoatCutsceneTests : SpawnedPlayerTest
{
	[Fact]
	public void TheRideSailsJumpsAndEnds()
	{
		new GameObject("light").AddComponent<LightingSystem>();
		new GameObject("boatcutsceneDisableMe");
		var ride = new GameObject("ride").AddComponent<NewBoatCutscene>();
		ride.boat = new GameObject("boat").transform;
		Kid<AudioSource>(ride.boat, "engine");
		ride.playerHook = Kid(ride.boat, "seat");
		ride.captainHook = Kid<InteractionHook>(ride.boat, "helm").transform;
		(ride.jumptohere = Kid(null, "island")).position = Vector3.forward * 500;
		ride.disableTheseAtEnd = new GameObject[0];
		bool ended = false;
		ride.endAction += () => ended = true;
		Frames(1);
		ride.BeginCutscene();
		Frames(4, 1f);
		Equal("Not far now!", UI_BoatCutscene.instance.caption.text);
		Equal(DataLibrary.Get().introLighting.chunks[0].setting.lightColor, LightingSystem.instance.shown.lightColor);
		Same(ride.playerHook, player.transform.parent);
		Same(ride.captainHook, NPCController.Get(NPCName.boatman).transform.parent);
		Equal("oceanWaves", AmbienceManager.I().source.clip.name);
		Frames(38, 0.5f);
		// The island sits 500 units along z, so the jump must leave the boat no more than 30 units
		// past it.
		InRange(ride.boat.position.z, 500f, 530f);
		True(ended && player.transform.parent);
		FadeInFadeOut.I().SetValue(1);
		Frames(10, 0.5f);
		Null(player.transform.parent);
		Gone(ride);
	}
}
