using UnityEngine;
using Xunit;

public class MusicalInstrumentTests : G1Test
{
	[Fact]
	public void Maraca_ShakesAfterItsDelay_ThenEachInterval()
	{
		Sounds().maraca = Sound("maraca");
		var heard = Heard();
		GameObject go = Asleep("maraca");
		var maraca = go.AddComponent<MusicalInstrument>();
		maraca.instrumentType = MusicalInstrument.InstrumentType.Maraca;
		maraca.soundDelay = 0.5f;
		go.SetActive(true);
		Frames(1, 0.25f);
		Assert.Empty(heard);
		Frames(10, 0.25f);
		Assert.Equal(new[] { "maraca", "maraca", "maraca" }, heard);
	}

	[Fact]
	public void Drum_HangsOnThePlayersSpine_TillTheDrummerGoes()
	{
		Data().graphicsLibrary.biggerSwatch = Blank<Material>("swatch");
		Sounds().drum = Sound("drum");
		var heard = Heard();
		var player = new GameObject("Player");
		GameObject model = Child(player, "model");
		Transform spine = Child(model, "Spine").transform;
		player.AddComponent<Player>();
		model.AddComponent<PlayerCreator>();
		GameObject go = Asleep("drummer");
		go.AddComponent<MusicalInstrument>().drumMesh = Blank<Mesh>("drumMesh");
		go.SetActive(true);
		Transform drum = spine.Find("drumMesh");
		Assert.Equal(Vector3.one * 50f, drum.localScale);
		Near(new Vector3(0f, -0.17f, 0.49f), drum.localPosition);
		Assert.Equal("swatch", drum.GetComponent<MeshRenderer>().sharedMaterial.name);
		Frames(1);
		Assert.Equal(new[] { "drum" }, heard);
		Object.Destroy(go);
		Frames(1);
		Assert.True(drum == null);
	}
}
