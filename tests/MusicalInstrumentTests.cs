/*
 * Checks instrument props by the sounds they play and, for the drum, by the mesh it hangs on the
 * player. Prop returns an inactive object, so Unity runs the component's start-up callbacks only
 * on activation, after the test has set its fields.
 */
using UnityEngine;
using Xunit;

public class MusicalInstrumentTests : WorldAndArcadeTest
{
	// An instrument prop as its scene holds it, inactive until the scene starts.
	static GameObject Prop(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void Maraca_ShakesAfterItsDelay_ThenEachInterval()
	{
		var heard = Heard();
		GameObject go = Prop("maraca");
		var maraca = go.AddComponent<MusicalInstrument>();
		maraca.instrumentType = MusicalInstrument.InstrumentType.Maraca;
		maraca.soundDelay = 0.5f;
		go.SetActive(true);
		Frames(1, 0.25f);
		// With a 0.5 s delay nothing sounds after 0.25 s, and over the next 2.5 s the maraca
		// sounds three times.
		Assert.Empty(heard);
		Frames(10, 0.25f);
		Assert.Equal(new[] { "maraca", "maraca", "maraca" }, heard);
	}

	[Fact]
	public void Drum_HangsOnThePlayersSpine_TillTheDrummerGoes()
	{
		var heard = Heard();
		var player = new GameObject("Player");
		GameObject model = Child(player, "model");
		Transform spine = Child(model, "Spine").transform;
		player.AddComponent<Player>();
		model.AddComponent<PlayerCreator>();
		GameObject go = Prop("drummer");
		go.AddComponent<MusicalInstrument>().drumMesh = Blank<Mesh>("drumMesh");
		go.SetActive(true);
		// The drum is parented to the Spine found under the model that holds PlayerCreator. It
		// must have scale 50, the given local position and the biggerSwatch material.
		Transform drum = spine.Find("drumMesh");
		Assert.Equal(Vector3.one * 50f, drum.localScale);
		Near(new Vector3(0f, -0.17f, 0.49f), drum.localPosition);
		Assert.Same(GraphicsLibrary.Get().biggerSwatch, drum.GetComponent<MeshRenderer>().sharedMaterial);
		Frames(1);
		Assert.Equal(new[] { "drum" }, heard);
		Object.Destroy(go);
		// Unity destroys objects at the end of the frame, so one frame must pass before the drum
		// reads as null.
		Frames(1);
		Assert.True(drum == null);
	}
}
