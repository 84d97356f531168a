/*
 * Checks a disco light rig: it spreads its lights in a ring at its radius and lights two of them
 * in its own colours. It goes dark in blocked game states or while paused, and in a battle arena
 * it aims its lit lights at the focus targets.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = DiscoLightSystem.State;

public class DiscoLightSystemTests : ScenePathTest
{
	static DiscoLightSystem Disco(bool forBattle = true)
	{
		var go = new GameObject("disco");
		// The object stays inactive until every field is set, because Unity defers Awake and
		// OnEnable on an inactive object until it is activated.
		go.SetActive(false);
		var d = go.AddComponent<DiscoLightSystem>();
		var src = Add<Light>(d, "src");
		Add<MeshRenderer>(src, "cone").sharedMaterial = Blank<Material>("cone");
		(d.srcLight, d.discoDown, d.radius, d.notForBattle) = (src.gameObject, d.transform, 10f, !forBattle);
		(d.colors, d.angleR) = (new[] { Color.red, Color.blue }, new NumberLibrary.MinMax(0, 1));
		d.states = new[] { new S { movementLerpSpeed = 5, fadeLerpSpeed = 5 }, new S { movementLerpSpeed = 5, fadeLerpSpeed = 5 } };
		go.SetActive(true);
		return d;
	}

	static int Lit(DiscoLightSystem d) => d.discoLights.Count(l => l.enabled);

	[Fact]
	public void RingOfLights_TwoLit_OffWhenBlocked()
	{
		QualitySettings.SetQualityLevel(3);
		var d = Disco();
		Frames(20);
		// There are ten lights on a ring of radius 10, and two of them are lit.
		Assert.Equal((10, 2), (d.discoLights.Length, Lit(d)));
		Assert.All(d.discoLights, l => Assert.Equal(10f, Mathf.Round(l.light.transform.localPosition.magnitude)));
		Assert.All(d.discoLights.Where(l => l.enabled), l => Assert.Contains(l.light.color, d.colors));
		d.dontUseDuringModes = new[] { GameManager.GameState.cutscene };
		GameManager.I().currentState = GameManager.GameState.cutscene;
		Frames(12);
		Assert.Equal(0, Lit(d));
		GameManager.I().currentState = GameManager.GameState.normal;
		// Pause toggles: the first call darkens the rig, and the second call below relights the
		// same two lights.
		d.Pause();
		Frames(12);
		Assert.Equal(0, Lit(d));
		d.Pause();
		Frames(12);
		Assert.Equal(2, Lit(d));
	}

	[Fact]
	public void InBattle_LightsFollowTargets()
	{
		// A rig marked not for battle is built first, so BattleArena has to skip it and return the
		// second rig.
		Disco(false);
		var d = Disco();
		Assert.Same(d, DiscoLightSystem.BattleArena());
		Frames(1);
		d.FocusOnThese(new[] { new GameObject("a").AddComponent<SpinAThing>(), new GameObject("b").AddComponent<SpinAThing>() });
		Frames(30);
		var on = d.discoLights.Where(l => l.focusedOn != null).ToArray();
		Assert.Equal(2, on.Length);
		Assert.All(on, l => Assert.True(l.enabled && Vector3.Angle(l.light.transform.forward, l.focusedOn.position - l.light.transform.position) < 1f));
	}
}
