using System;
using System.Collections.Generic;
using System.Reflection;
using SoldeNix;
using TMPro;
using UnityEngine;

// Group 3's set-up: data libraries reached as the game reaches them, storage, panel views built as prefabs would be.
public abstract class G3Test : EngineTest, IDisposable
{
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	protected readonly DataLibrary lib = New<DataLibrary>();
	protected readonly ItemLibrary items = New<ItemLibrary>();
	protected readonly FullItemLibrary fullItems = New<FullItemLibrary>();
	protected readonly AudioLibrary audio = New<AudioLibrary>();
	static readonly (Type, string)[] cached = { (typeof(ItemLibrary), "loaded"), (typeof(FullItemLibrary), "loaded"), (typeof(AudioLibrary), "instance"), (typeof(SystemToggle), "instance"), (typeof(TextLibrary), "instance") };

	protected G3Test()
	{
		QuestLibrary.servicesAndGameRunning = true;
		ServiceLocator.RegisterService(new ServiceManager());
		foreach (object asset in new object[] { lib, audio })
			foreach (FieldInfo f in asset.GetType().GetFields())
				if (typeof(ScriptableObject).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
					f.SetValue(asset, ScriptableObject.CreateInstance(f.FieldType));
		Set(DataManager.I(), "dataLibrary", lib);
		object[] mine = { items, fullItems, audio, null, null };
		for (int i = 0; i < mine.Length; i++) Set(cached[i].Item1, cached[i].Item2, mine[i]);
		UIManager.I();
	}

	public new void Dispose()
	{
		foreach (var (type, field) in cached) Set(type, field, null);
		QuestLibrary.servicesAndGameRunning = false;
		base.Dispose();
	}

	static FieldInfo Field(object target, string name)
	{
		for (Type t = target as Type ?? target.GetType(); ; t = t.BaseType)
			if (t.GetField(name, All) != null) return t.GetField(name, All);
	}

	protected static void Set(object target, string field, object value) { Field(target, field).SetValue(target is Type ? null : target, value); }
	protected static object Get(object target, string field) { return Field(target, field).GetValue(target); }
	protected static object Call(object target, string method, params object[] args)
	{
		foreach (MethodInfo m in (target as Type ?? target.GetType()).GetMethods(All))
			if (m.Name == method && m.IsStatic == target is Type && m.GetParameters().Length == args.Length) return m.Invoke(target is Type ? null : target, args);
		throw new ArgumentException(method);
	}

	protected static T New<T>() where T : ScriptableObject { return ScriptableObject.CreateInstance<T>(); }

	protected static GameObject Go(string path, Transform parent = null, params Type[] components)
	{
		foreach (string name in path.Split('/'))
		{
			Transform found = parent != null ? parent.Find(name) : null;
			if (found == null) (found = new GameObject(name, typeof(RectTransform)).transform).SetParent(parent, false);
			parent = found;
		}
		foreach (Type c in components) if (parent.GetComponent(c) == null) parent.gameObject.AddComponent(c);
		return parent.gameObject;
	}

	protected static T C<T>(string path, Transform parent) where T : Component { return Go(path, parent, typeof(T)).GetComponent<T>(); }
	protected static ContainedText Text(string path, Transform parent) { return Go(path, parent, typeof(TMP_Text), typeof(ContainedText)).GetComponent<ContainedText>(); }

	// A view is built under an inactive holder, so nothing in it wakes before GetPanel clones it.
	protected static void View<T>(Action<T> build = null) where T : UI_Panel
	{
		var holder = new GameObject("views");
		holder.SetActive(false);
		T view = C<T>(typeof(T).Name, holder.transform);
		build?.Invoke(view);
		((Dictionary<Type, GameObject>)Get(UIManager.I(), "views"))[typeof(T)] = view.gameObject;
	}

	protected static ListBehaviourHandler List(Transform parent, Action<Transform> item = null)
	{
		var lbh = C<ListBehaviourHandler>("list", parent);
		(lbh.uiList = C<UI_List>("list", parent)).sourceItem = Go("item", lbh.transform);
		item?.Invoke(lbh.uiList.sourceItem.transform);
		return lbh;
	}

	protected static void Backdrop() { View<UI_GenericModal>(v => v.isModal = false); }
	protected static void TasksView() { View<UI_TinstleTasks_New>(v => v.lbh = List(v.transform)); }
	protected static void DialogView()
	{
		View<UI_ConfirmationDialog>(v => { v.box = (RectTransform)v.transform; v.text = C<TMP_Text>("text", v.transform); C<AltButtonJuice2>("nuh", v.transform); });
	}

	protected static Func<string> Bubble()
	{
		View<UI_NewDialogueBubble>(v => (v.text, v.npcName_container) = (Text("text", v.transform), Text("name", v.transform)));
		return () => UI_NewDialogueBubble.instance.text.text;
	}

	protected static void Press(string action)
	{
		Rewired.ReInput.players.GetPlayer(0).SetButton(action, true);
		EngineLoop.Step(0.1f);
		Rewired.ReInput.players.GetPlayer(0).SetButton(action, false);
	}

	protected T Item<T>(string name, params ItemTag[] tags) where T : CollectableItem
	{
		T item = New<T>();
		(item.name, item.referenceUUID, item.dispName, item.mesh, item.sprite, item.tags) = (name, name, name, Blank<Mesh>(name), Blank<Sprite>(name), tags);
		fullItems.items = new List<CollectableItem>(fullItems.items) { item }.ToArray();
		return item;
	}

	protected CollectableItem Item(string name, params ItemTag[] tags) { return Item<CollectableItem>(name, tags); }
	protected static int Held(CollectableItem item) { return InventoryManager.PlayerInv().NumberOfThisItem(item); }
	protected static Player PlayerAt(Vector3 at) { return new GameObject("Player") { transform = { position = at } }.AddComponent<Player>(); }
}
