using System.Collections.Generic;
using System.Reflection;
using Minigames.ArcadeBittleBurrow;
using SoldeNix;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>Group 1's set-up: the game's data made blank in the test, the services, panel views built in code.</summary>
public abstract class G1Test : EngineTest, System.IDisposable
{
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	protected static Rewired.Player P => Rewired.ReInput.players.GetPlayer(0);
	protected static GameManager GM => ServiceSingleton<GameManager>.I();

	protected G1Test()
	{
		ServiceLocator.RegisterService(new ServiceManager());
		Interactable.interactablesQuadTree.Clear();
		Interactable.dynamicInteractables.Clear();
	}

	public new void Dispose()
	{
		QuestLibrary.servicesAndGameRunning = LocalizedLibrary.runtimeTurnedOnLoc = false;
		LocalizedLibrary.loaded = null;
		Set(typeof(AudioLibrary), "instance", null);
		Set(typeof(SystemToggle), "instance", null);
		Set(typeof(ItemLibrary), "loaded", null);
		Set(typeof(UI_DebugBox), "quickForceNinUI", false);
		base.Dispose();
	}

	/// <summary>A field or property by name, public or not; on a Type, a static one.</summary>
	protected static void Set(object target, string name, object value)
	{
		object obj = target is System.Type ? null : target;
		for (System.Type t = target as System.Type ?? target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(obj, value); return; }
			PropertyInfo p = t.GetProperty(name, Any | BindingFlags.DeclaredOnly);
			if (p != null) { p.SetValue(obj, value); return; }
		}
		throw new System.ArgumentException(name);
	}

	/// <summary>The DataLibrary and DeveloperSettings, each library blank.</summary>
	protected static DataLibrary Data()
	{
		QuestLibrary.servicesAndGameRunning = true;
		var lib = ScriptableObject.CreateInstance<DataLibrary>();
		foreach (FieldInfo f in typeof(DataLibrary).GetFields())
			if (typeof(ScriptableObject).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.GetValue(lib) == null)
				f.SetValue(lib, ScriptableObject.CreateInstance(f.FieldType));
		lib.devSettings = ScriptableObject.CreateInstance<DeveloperSettings>();
		Set(ServiceSingleton<DataManager>.I(), "dataLibrary", lib);
		return lib;
	}

	protected static AudioLibrary Sounds()
	{
		var lib = ScriptableObject.CreateInstance<AudioLibrary>();
		Set(typeof(AudioLibrary), "instance", lib);
		return lib;
	}

	protected static AudioSequence Sound(string clip)
	{
		var s = ScriptableObject.CreateInstance<AudioSequence>();
		s.chain = new[] { Blank<AudioClip>(clip) };
		return s;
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

	protected static GameObject Prefab(string name)
	{
		var holder = new GameObject("prefabs");
		holder.SetActive(false);
		return Child(holder, name);
	}

	protected static GameObject Asleep(string name)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.SetActive(false);
		return go;
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	protected static T Child<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();

	protected static TMP_Text Tmp(GameObject parent, string name) => Child<TextMeshProUGUI>(parent, name);

	protected static string TextAt(Component root, string path) => root.transform.Find(path).GetComponent<TMP_Text>().text;

	protected static void Click(Component c) => ExecuteEvents.Execute(c.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

	protected static T Open<T>() where T : UI_Panel => UIManager.I().GetOpenPanel<T>();

	/// <summary>Gives UIManager a panel's view: build sets what is special, Fill the rest.</summary>
	protected static void View<T>(System.Action<T, GameObject> build = null) where T : UI_Panel
	{
		GameObject root = Prefab(typeof(T).Name);
		T panel = root.AddComponent<T>();
		build?.Invoke(panel, root);
		Fill(panel);
		var views = (Dictionary<System.Type, GameObject>)typeof(UIManager).GetField("views", Any).GetValue(UIManager.I());
		views[typeof(T)] = root;
	}

	/// <summary>Each empty object field of c gets its child of that name (made if need be), or blank art.</summary>
	protected static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
		{
			System.Type t = f.FieldType == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : f.FieldType;
			if (!typeof(Object).IsAssignableFrom(t) || typeof(ScriptableObject).IsAssignableFrom(t) || f.GetValue(c) as Object != null || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
			Transform named = c.transform.Find(f.Name);
			GameObject go = !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) ? null : named ? named.gameObject : Child(c.gameObject, f.Name);
			object value = go == null ? System.Activator.CreateInstance(t, true) : t == typeof(GameObject) ? go : go.GetComponent(t) ?? go.AddComponent(t);
			if (go == null) ((Object)value).name = f.Name;
			f.SetValue(c, value);
			if (value is ContainedText) Fill((Component)value);
		}
	}

	protected static void CommonViews()
	{
		if (AudioLibrary.Get() == null) Sounds();
		View<UI_BetterLittleAlert>();
		View<UI_ErrorTip>((p, r) => Child<NewCancel.NewNewTest>(r, "shake"));
		View<UI_NewDialogueBubble>();
	}

	/// <summary>A running game: a camera at the origin facing +z, a player there, the input past its first 1.5 s.</summary>
	protected static Player World()
	{
		Data().graphicsLibrary.environmentSwatch = Blank<Material>("swatch");
		var cam = new GameObject("Main Camera", typeof(Camera), typeof(CameraLerp));
		cam.tag = "MainCamera";
		CommonViews();
		UI_Settings.LocalizeStrings();
		GM.gameRunning = true;
		var player = new GameObject("Player").AddComponent<Player>();
		InputController.I();
		Frames(16);
		return player;
	}

	protected static void Press(string action)
	{
		P.SetButton(action, true);
		EngineLoop.Step(0.1f);
		P.SetButton(action, false);
		EngineLoop.Step(0.1f);
	}

	protected static LocalizedGroup Loc(string group, params string[] idEnDe)
	{
		var g = ScriptableObject.CreateInstance<LocalizedGroup>();
		g.name = "LocalizedGroup_" + group;
		var elements = new List<LocalizedGroup.LocalizedElement>();
		for (int i = 0; i < idEnDe.Length; i += 3)
			elements.Add(new LocalizedGroup.LocalizedElement { id = idEnDe[i], en = idEnDe[i + 1], de = idEnDe[i + 2] });
		g.elements = elements.ToArray();
		LocalizedLibrary lib = LocalizedLibrary.loaded ?? ScriptableObject.CreateInstance<LocalizedLibrary>();
		lib.groups = new List<LocalizedGroup>(lib.groups ?? new LocalizedGroup[0]) { g }.ToArray();
		LocalizedLibrary.loaded = lib;
		LocalizedLibrary.runtimeTurnedOnLoc = true;
		LocalizedLibrary.lang = LocalizedGroup.Language.de;
		return g;
	}

	/// <summary>The burrow minigame: the kill plane 8 above its camera, the speed held at 4, the ball 20 below.</summary>
	protected static ArcadeBittleBurrowManager Arcade()
	{
		Data();
		_ = GM;
		var cam = new GameObject("arcadeCam").AddComponent<ArcadeBittleBurrowCamera>();
		Child<ArcadeBittleBurrowKillPlane>(cam.gameObject, "killPlane").transform.localPosition = Vector3.up * 8f;
		GameObject prefab = Prefab("ball");
		prefab.AddComponent<Rigidbody>();
		var ball = prefab.AddComponent<ArcadeBittleBurrowPlayer>();
		Set(ball, "diggingFx", Child(prefab, "fx").transform);
		Set(ball, "diggingSound", Sound("dig"));
		var m = Asleep("arcade").AddComponent<ArcadeBittleBurrowManager>();
		m.playerPrefab = ball;
		Fill(m);
		m.playerSpawn.position = Vector3.down * 20f;
		m.speedGainPerSecond = 0f;
		m.gameObject.SetActive(true);
		View<UI_ArcadeBittleBurrow_Cabinet>();
		View<UI_ArcadeBittleBurrow_StartScreen>((p, r) => Child<Button>(Child(r, "howToPlay"), "ok"));
		View<UI_ArcadeBittleBurrow_Game>();
		View<UI_ArcadeBittleBurrow_GameOver>((p, r) =>
		{
			Set(p, "txtScoreBg", Tmp(Child(r, "scoreBox"), "txtScoreBg"));
			var scores = Child<UI_ArcadeHighScoreRenderer>(r, "highscore");
			scores.entries = new[] { Tmp(scores.gameObject, "1"), Tmp(scores.gameObject, "2") };
		});
		return m;
	}
}
