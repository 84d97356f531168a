using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

// Group 0's set-up: what the start-up leaves (services, a DataLibrary, libraries where Get() finds them), panel views,
// inspector-wired listeners. Statics set are put back.
public abstract class G0Test : EngineTest, IDisposable
{
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	readonly List<(FieldInfo, object)> statics = new List<(FieldInfo, object)>();
	protected readonly DataLibrary data;
	protected readonly ItemLibrary items;
	GameObject views;

	protected G0Test()
	{
		SoldeNix.ServiceLocator.RegisterService(new ServiceManager());
		data = New<DataLibrary>();
		(data.devSettings, data.graphicsLibrary, data.numberlibrary) = (New<DeveloperSettings>(), New<GraphicsLibrary>(), New<NumberLibrary>());
		(data.questLibrary, data.oobletLibrary, data.npcLibrary, data.textLibrary) = (New<QuestLibrary>(), New<OobletLibrary>(), New<NPCLibrary>(), New<TextLibrary>());
		(data.graphicsLibrary.biggerSwatch, data.graphicsLibrary.environmentSwatch) = (Blank<Material>("swatch"), Blank<Material>("env"));
		typeof(DataManager).GetField("dataLibrary", All).SetValue(DataManager.I(), data);
		SetStatic(typeof(QuestLibrary), "servicesAndGameRunning", true);
		SetStatic(typeof(TextLibrary), "instance", null);
		SetStatic(typeof(SystemToggle), "instance", null);
		items = Lib<ItemLibrary>();
	}

	public new void Dispose()
	{
		statics.Reverse();
		statics.ForEach(s => s.Item1.SetValue(null, s.Item2));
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
		T lib = New<T>();
		SetStatic(typeof(T), typeof(T).GetFields(All).First(f => f.IsStatic && f.FieldType == typeof(T)).Name, lib);
		return lib;
	}

	protected static T New<T>(string name = "", string uuid = "") where T : ScriptableObject
	{
		T so = ScriptableObject.CreateInstance<T>();
		so.name = name;
		if (so is ReferenceableObject r) r.referenceUUID = uuid;
		return so;
	}

	protected static Mesh Box(Vector3 size, Vector3 centre = default(Vector3))
	{
		Mesh mesh = Blank<Mesh>("box");
		mesh.vertices = new[] { centre - size / 2, centre + size / 2 };
		return mesh;
	}

	// The view of panel T as UIManager loads it, out of the scene until cloned.
	protected void View<T>(Action<T> build = null) where T : UI_Panel
	{
		if (views == null) (views = new GameObject("views")).SetActive(false);
		var go = new GameObject(typeof(T).Name, typeof(RectTransform));
		go.transform.SetParent(views.transform, false);
		((Dictionary<Type, GameObject>)typeof(UIManager).GetField("views", All).GetValue(UIManager.I()))[typeof(T)] = go;
		T panel = go.AddComponent<T>();
		build?.Invoke(panel);
	}

	// T on the object at path under root, made if missing.
	protected static T Add<T>(Component root, string path) where T : Component
	{
		Transform t = root.transform;
		foreach (string name in path.Split('/'))
		{
			Transform c = t.Find(name);
			if (c == null) (c = new GameObject(name, typeof(RectTransform)).transform).SetParent(t, false);
			t = c;
		}
		return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
	}

	protected static void Wire(UnityEventBase e, UnityEngine.Object target, string method, object arg = null)
	{
		typeof(UnityEventBase).GetMethod("AddPersistentListener", All).Invoke(e, new object[] { target, method, arg });
	}

	protected static void Click(Component c, PointerEventData.InputButton b = 0)
	{
		ExecuteEvents.Execute(c.gameObject, new PointerEventData(null) { button = b }, ExecuteEvents.pointerClickHandler);
	}
}
