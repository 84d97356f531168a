/*
 * Plays cinematic templates from Resources/Cinematics on events built in code, each with two plain
 * objects. A trigger event waits for the normal game state, then stops the player and switches to
 * the cutscene state. The Cemetary template points the camera at the second object, turns the
 * gate, and hands the camera and state back.
 */
using UnityEngine;
using Xunit;

public class CinematicEventTests : ScenePathTest
{
	Player player;
	CameraLerp cam;

	// The scene's event object, wired to the project's template.
	CinematicEvent Event(string template)
	{
		// The player and camera are made once per test and reused, so a second event drives the
		// same player and camera.
		if (player == null)
		{
			(player = new GameObject("player").AddComponent<Player>()).navMeshAgent.velocity = Vector3.one;
			(cam = new GameObject("cam").AddComponent<CameraLerp>()).cameraTarget = player.transform;
		}
		var ev = new GameObject("event").AddComponent<CinematicEvent>();
		(ev.t, ev.particleSystems, ev.objects) = (Resources.Load<CinematicEventTemplate>("Cinematics/" + template), new ParticleSystem[0], new[] { new GameObject("a"), new GameObject("b") });
		return ev;
	}

	static GameManager.GameState State { get => GameManager.I().currentState; set => GameManager.I().currentState = value; }

	[Fact]
	public void Trigger_AutoPlay_Totem()
	{
		var ev = Event("Totem");
		(ev.isTriggerObject, ev.transform.position, State) = (true, new Vector3(0, 50, 4), GameManager.GameState.dialogue);
		Frames(2);
		Assert.False(ev.playing);
		State = GameManager.GameState.normal;
		Frames(1);
		Assert.Equal((true, true, Vector3.zero, GameManager.GameState.cutscene), (ev.playing, player.navMeshAgent.isStopped, player.navMeshAgent.velocity, State));
		Frames(5);
		// Five frames in, the Totem template has raised the first object to one unit up.
		Near(Vector3.up, ev.objects[0].transform.localPosition);
		State = GameManager.GameState.normal;
		Frames(2);
		var auto = Event("Totem");
		auto.autoPlay = true;
		Frames(1);
		// The auto-play event starts on its own, while the first event is no longer playing.
		Assert.Equal((false, true), (ev.playing, auto.playing));
	}

	[Fact]
	public void Cemetary_TurnsGate_ThenEnds()
	{
		var ev = Event("Cemetary");
		Transform gate = ev.objects[0].transform;
		ev.Play();
		Assert.Equal((ev.objects[1].transform, ev.t.cameraSettings[0]), (cam.cameraTarget, cam.cameraSetting));
		Frames(18);
		// The gate reaches 90 degrees by frame 18. The camera returns to the player's default
		// setting by frame 24, and the gate is back at 0 by frame 35.
		Assert.Equal(90f, gate.localEulerAngles.y, 1);
		Frames(6);
		Assert.Equal((player.transform, CameraLibrary.Get().defaultSetting), (cam.cameraTarget, cam.cameraSetting));
		Frames(11);
		Assert.Equal(0f, gate.localEulerAngles.y, 1);
		Frames(1);
		// When it ends, the event object is destroyed, the player's agent is no longer stopped,
		// and the state is normal.
		Assert.Equal((GameManager.GameState.normal, true, false), (State, ev == null, player.navMeshAgent.isStopped));
	}
}
