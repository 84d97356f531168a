using System.Collections.Generic;
using Minigames.ArcadeBittleBurrow;
using TMPro;
using UnityEngine;

/// <summary>The program started on its own data; the scene objects that a scene would hold: the running world, the
/// burrow minigame.</summary>
public abstract class WorldAndArcadeTest : GameTest, System.IDisposable
{
	protected static Rewired.Player P => Rewired.ReInput.players.GetPlayer(0);
	protected static GameManager GM => ServiceSingleton<GameManager>.I();

	protected WorldAndArcadeTest()
	{
		Interactable.interactablesQuadTree.Clear();
		Interactable.dynamicInteractables.Clear();
	}

	public new void Dispose()
	{
		LocalizedLibrary.lang = LocalizedGroup.Language.de;
		base.Dispose();
	}

	protected static List<string> Heard() => new GameObject("ears").AddComponent<SoundLog>().heard;

	class SoundLog : MonoBehaviour
	{
		public readonly List<string> heard = new List<string>();
		readonly HashSet<AudioSource> seen = new HashSet<AudioSource>();

		void LateUpdate()
		{
			foreach (AudioSource s in FindObjectsOfType<AudioSource>())
				if (s.clip != null && seen.Add(s)) heard.Add(s.clip.name);
		}
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>A pointer click on the object, and one frame: for what shows only a moment (an error tip).</summary>
	protected static void Tap(GameObject target) => Click(target, 1);

	protected static string TextAt(Component root, string path) => root.transform.Find(path).GetComponent<TMP_Text>().text;

	/// <summary>A running game as a scene holds it: a camera at the origin facing +z, a player there, the input past its
	/// first 1.5 s.</summary>
	protected static Player World()
	{
		var cam = new GameObject("Main Camera", typeof(Camera), typeof(CameraLerp));
		cam.tag = "MainCamera";
		UI_Settings.LocalizeStrings();
		GM.gameRunning = true;
		var player = new GameObject("Player").AddComponent<Player>();
		InputController.I();
		Frames(16);
		return player;
	}

	/// <summary>The burrow minigame's scene: its camera with the kill plane 8 above, the spawn 20 below, the manager
	/// wired to the player's prefab; the speed held at 4.</summary>
	protected static ArcadeBittleBurrowManager Arcade()
	{
		_ = GM;
		var cam = new GameObject("arcadeCam").AddComponent<ArcadeBittleBurrowCamera>();
		var kill = new GameObject("killPlane");
		kill.transform.SetParent(cam.transform, false);
		kill.transform.localPosition = Vector3.up * 8f;
		kill.AddComponent<ArcadeBittleBurrowKillPlane>();
		var spawn = new GameObject("spawn").transform;
		spawn.position = Vector3.down * 20f;
		var go = new GameObject("arcade");
		go.SetActive(false);
		var m = go.AddComponent<ArcadeBittleBurrowManager>();
		(m.playerPrefab, m.playerSpawn, m.speedGainPerSecond) = (Resources.Load<ArcadeBittleBurrowPlayer>("Prefabs/ArcadeBittleBurrowPlayer"), spawn, 0f);
		(m.menuMusicA, m.RenderText) = (Blank<AudioClip>("arcadeMenuMusic"), Blank<RenderTexture>("arcadeScreen"));
		go.SetActive(true);
		return m;
	}
}
