using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The old set-up, kept only for the test that waits on another issue's view (the journal's ooblets page, which holds
// the accessories list): libraries and views made here.
public abstract class G2OldTest : EngineTest, IDisposable
{
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	protected readonly DataLibrary lib = New<DataLibrary>();
	protected readonly FullItemLibrary items = New<FullItemLibrary>();

	protected G2OldTest()
	{
		QuestLibrary.servicesAndGameRunning = true;
		lib.devSettings = New<DeveloperSettings>();
		lib.numberlibrary = New<NumberLibrary>();
		lib.graphicsLibrary = New<GraphicsLibrary>();
		lib.oobletLibrary = New<OobletLibrary>();
		Set(DataManager.I(), "dataLibrary", lib);
		items.items = new CollectableItem[0];
		var sounds = New<AudioLibrary>();
		sounds.ambiences = new AudioLibrary.AmbientAudioProperties[0];
		Libraries(items, sounds);
		TextLibrary.LocalizeStrings_Glob();
		var tip = View<UI_ErrorTip>();
		tip.textContainer = Kid<ContainedText>(tip.transform, "text");
		tip.textContainer.textComponent = Kid<TMP_Text>(tip.transform, "text");
		tip.textContainer.container = (RectTransform)tip.textContainer.transform;
		Kid<NewCancel.NewNewTest>(tip.transform, "text");
	}

	static void Libraries(object items, object sounds)
	{
		Set(typeof(FullItemLibrary), "loaded", items);
		Set(typeof(AudioLibrary), "instance", sounds);
	}

	public new void Dispose()
	{
		QuestLibrary.servicesAndGameRunning = false;
		Libraries(null, null);
		base.Dispose();
	}

	static void Set(object target, string field, object value)
	{
		Type t = target as Type ?? target.GetType();
		while (t.GetField(field, All) == null) t = t.BaseType;
		t.GetField(field, All).SetValue(target is Type ? null : target, value);
	}

	static T New<T>(string name = null) where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = name ?? typeof(T).Name;
		return asset;
	}

	protected CollectableItem Item(string name) => Item<CollectableItem>(name);

	protected T Item<T>(string name) where T : CollectableItem
	{
		T item = New<T>(name);
		item.dispName = name;
		item.tags = new ItemTag[0];
		item.sprite = Blank<Sprite>(name);
		items.items = items.items.Append(item).ToArray();
		return item;
	}

	protected static InventoryContainer Inv() => InventoryManager.PlayerInv();
	protected static string ErrorShown() => UI_ErrorTip.instance?.textContainer.text;

	protected static Transform Kid(Transform parent, string path)
	{
		foreach (string part in path.Split('/'))
		{
			Transform next = parent?.Find(part);
			if (next == null)
			{
				next = new GameObject(part, typeof(RectTransform)).transform;
				next.SetParent(parent, false);
			}
			parent = next;
		}
		return parent;
	}

	protected static T Kid<T>(Transform parent, string path) where T : Component
	{
		Transform t = Kid(parent, path);
		return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
	}

	static T View<T>() where T : UI_Panel
	{
		Transform holder = new GameObject("views").transform;
		holder.gameObject.SetActive(false);
		T panel = Kid<T>(holder, typeof(T).Name);
		((Dictionary<Type, GameObject>)typeof(UIManager).GetField("views", All).GetValue(UIManager.I()))[typeof(T)] = panel.gameObject;
		return panel;
	}

	protected static ListBehaviourHandler List(Transform parent, params string[] itemPaths)
	{
		UI_List list = Kid<UI_List>(parent, "list");
		list.sourceItem = Kid(list.transform, "item").gameObject;
		Button btn = Kid<Button>(list.sourceItem.transform, "btn");
		typeof(UnityEngine.Events.UnityEventBase).GetMethod("AddPersistentListener", All)
			.Invoke(btn.onClick, new object[] { btn.gameObject.AddComponent<ListBehaviourHandler_Element>(), "Click", null });
		foreach (string p in itemPaths) Kid(list.sourceItem.transform, p);
		ListBehaviourHandler lbh = list.gameObject.AddComponent<ListBehaviourHandler>();
		lbh.uiList = list;
		return lbh;
	}

	protected static void Click(GameObject item)
	{
		ExecuteEvents.Execute(item.transform.Find("btn").gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
	}

	protected OobletSpeciesData Species(OobletSpecies species = OobletSpecies.bee)
	{
		OobletSpeciesData data = lib.oobletLibrary.speciesData.FirstOrDefault(d => d.species == species);
		if (data != null) return data;
		data = New<OobletSpeciesData>(species.ToString());
		data.species = species;
		data.visualName = species.ToString();
		lib.oobletLibrary.speciesData = lib.oobletLibrary.speciesData.Append(data).ToArray();
		return data;
	}

	protected OobletStats Ooblet(string nick, OobletSpecies species = OobletSpecies.bee)
	{
		Species(species);
		return new OobletStats { species = species, NickName = nick };
	}
}
