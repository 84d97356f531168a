using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using TownProjects;
using UnityEngine;
using UnityEngine.UI;

// Left to move onto the project's views and data: group 7's old set-up: what the start-up leaves (services, DataLibrary, localized strings), and panel views.
public abstract class G7Legacy : EngineTest, IDisposable
{
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	static readonly Type[] wired = { typeof(TMP_Text), typeof(ContainedText), typeof(Image), typeof(RectTransform), typeof(Transform),
		typeof(UI_LinearMeter), typeof(AltButtonJuice2), typeof(RenderUIMesh), typeof(SimpleScroller2), typeof(MyContentSizeFitter), typeof(GameObject) };
	readonly List<(FieldInfo field, object old)> statics = new();
	protected readonly DataLibrary data = New<DataLibrary>();
	GameObject views;

	protected G7Legacy()
	{
		SoldeNix.ServiceLocator.RegisterService(new ServiceManager());
		SetStatic(typeof(QuestLibrary), "servicesAndGameRunning", true);
		SetStatic(typeof(TextLibrary), "instance", null);
		Lib<ItemLibrary>();
		foreach (FieldInfo f in typeof(DataLibrary).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (typeof(ScriptableObject).IsAssignableFrom(f.FieldType)) f.SetValue(data, ScriptableObject.CreateInstance(f.FieldType));
		data.graphicsLibrary.biggerSwatch = Blank<Material>("swatch");
		data.oobletLibrary.speciesData = new[] { New<OobletSpeciesData>() };
		typeof(DataManager).GetField("dataLibrary", All).SetValue(DataManager.I(), data);
		TextLibrary.LocalizeStrings_Glob();
	}

	public new void Dispose()
	{
		for (int i = statics.Count - 1; i >= 0; i--) statics[i].field.SetValue(null, statics[i].old);
		base.Dispose();
	}

	protected void SetStatic(Type type, string name, object value)
	{
		FieldInfo field = type.GetField(name, All);
		statics.Add((field, field.GetValue(null)));
		field.SetValue(null, value);
	}

	protected T Lib<T>() where T : ScriptableObject
	{
		var lib = New<T>();
		SetStatic(typeof(T), typeof(T).GetFields(All).First(f => f.IsStatic && f.FieldType == typeof(T)).Name, lib);
		return lib;
	}

	protected static void Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, All).Invoke(target, args);

	// Panel T's view (a prefab outside the scene) where UIManager finds it, wired as in the inspector.
	protected T View<T>() where T : UI_Panel
	{
		if (views == null) { views = new GameObject("views"); views.SetActive(false); }
		var go = new GameObject(typeof(T).Name, typeof(RectTransform));
		go.transform.SetParent(views.transform, false);
		((Dictionary<Type, GameObject>)typeof(UIManager).GetField("views", All).GetValue(UIManager.I()))[typeof(T)] = go;
		return Wire(go.AddComponent<T>());
	}

	// Each empty field of o's own holding a text, image, meter, button or object gets an object of its name (an object
	// with a text; a button under one).
	protected static T Wire<T>(T o, Component at = null)
	{
		at = at ?? o as Component;
		foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			object value = f.GetValue(o);
			if (!wired.Contains(t) || (value != null && !(value is Array a && a.Length == 0))) continue;
			object made = t == typeof(GameObject) ? Text(at, f.Name).gameObject : t == typeof(ContainedText) ? Text(at, f.Name)
				: Add(at, f.Name + (t == typeof(AltButtonJuice2) ? "/btn" : ""), t == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : t);
			var array = Array.CreateInstance(t, 1);
			array.SetValue(made, 0);
			f.SetValue(o, f.FieldType.IsArray ? array : made);
		}
		return o;
	}

	protected static T Open<T>(int priority = 0) where T : UI_Panel => UIManager.I().GetPanel<T>(null, priority);

	protected static T Add<T>(Component root, string path) where T : Component => (T)Add(root, path, typeof(T));

	static Component Add(Component root, string path, Type type)
	{
		Transform t = root.transform;
		foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
		{
			Transform c = t.Find(name);
			if (c == null) { c = new GameObject(name, typeof(RectTransform)).transform; c.SetParent(t, false); }
			t = c;
		}
		return t.GetComponent(type) ?? t.gameObject.AddComponent(type);
	}

	protected static ContainedText Text(Component root, string path)
	{
		var text = Add<ContainedText>(root, path);
		text.textComponent = Add<TextMeshProUGUI>(root, path);
		text.container = (RectTransform)text.transform;
		return text;
	}

	protected static string Said(Component c, string path = "") => (path == "" ? c : c.transform.Find(path)).GetComponentInChildren<TMP_Text>(true).text;

	protected static ListBehaviourHandler List(Component root, string path, Action<Transform> row)
	{
		var lbh = Add<ListBehaviourHandler>(root, path);
		lbh.uiList = Add<UI_List>(root, path);
		var source = Add<RectTransform>(lbh, "row");
		row(source);
		lbh.uiList.sourceItem = source.gameObject;
		return lbh;
	}

	protected static GameObject Row(ListBehaviourHandler list, int i) => list.uiList.items[i];

	protected static T Make<T>(Action<T> fill) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		var c = go.AddComponent<T>();
		fill(c);
		go.SetActive(true);
		return c;
	}

	protected static void Press(string action)
	{
		var pad = Rewired.ReInput.players.GetPlayer(0);
		pad.SetButton(action, true);
		Frames(1);
		pad.SetButton(action, false);
		Frames(1);
	}

	protected static T New<T>(string name = "") where T : ScriptableObject
	{
		var so = ScriptableObject.CreateInstance<T>();
		so.name = name;
		return so;
	}

	protected static T Item<T>(string name) where T : CollectableItem
	{
		var item = New<T>(name);
		item.dispName = name;
		item.sprite = Blank<Sprite>(name);
		item.mesh = Blank<Mesh>(name);
		return item;
	}

	protected static WearableItem Wear(string name, WearableType type, bool hideLowerBody = false, int slots = 0)
	{
		var item = Item<WearableItem>(name);
		item.wearableProperties = new CollectableItem.WearableProperties { wearableType = type, hideLowerBody = hideLowerBody, increasesInventorySize = slots };
		return item;
	}

	protected void ErrorTips()
	{
		Lib<AudioLibrary>();
		var view = View<UI_ErrorTip>();
		view.isModal = false;
		Add<NewCancel.NewNewTest>(view, "textContainer");
	}

	protected static string Tip => UI_ErrorTip.instance.textContainer.text;

	protected void Confirmations() => Add<AltButtonJuice2>(View<UI_ConfirmationDialog>(), "nuh");

	protected void Describers()
	{
		var view = View<UI_FloatingItemDescriber>();
		var stay = view.gameObject.AddComponent<StayOnScreenElement>();
		stay.moveableRectTr = stay.sizeRectTr = Add<Image>(view, "box").rectTransform;
		Add<Image>(view, "box/bg");
		view.describer = Wire(Add<UI_SimpleItemDescriber>(view, "box/describer"));
		Add<RectTransform>(view, "line/stretch");
	}

	protected TownProject Task(TownProjectTag tag, TownProjectStatus status, int level = 0)
	{
		var task = New<TownProject>();
		task.tag = tag;
		task.projectDescription = "do " + tag;
		task.playerLevelRequirement = level;
		data.worldLibrary.townProjects = data.worldLibrary.townProjects.Append(task).ToArray();
		TownProjectState.Get(tag, true).Status = status;
		return task;
	}

	// A task card as views hold it; Shows gives "name|state".
	protected static Transform Card(Transform root)
	{
		Add<Image>(root, "btn/bg/tag/bg");
		Text(root, "btn/bg/tag");
		Text(root, "btn/bg/taskName_container");
		Add<Image>(root, "btn/bg");
		return root;
	}

	protected static string Shows(Transform card) => Said(card, "btn/bg/taskName_container") + "|" + Said(card, "btn/bg/tag");

	// The task list's view, whose colours ((bucket / 10, 0, 0)) other panels use too.
	protected UI_TinstleTasks_New TaskList(params TownProjectTag[] tags)
	{
		var view = View<UI_TinstleTasks_New>();
		view.showThese = tags.ToList();
		view.bgColors = view.tagColors = view.textColors = Colors;
		view.lbh = List(view, "list", row => Card(row));
		return view;
	}

	protected static Color[] Colors => Enumerable.Range(0, 5).Select(i => new Color(i / 10f, 0, 0)).ToArray();

	protected UI_TinstleTaskInitiate Prompts()
	{
		var view = View<UI_TinstleTaskInitiate>();
		Add<AltButtonJuice2>(view, "buttons/yes");
		view.beaconMsg.SetActive(false);
		return view;
	}
}
