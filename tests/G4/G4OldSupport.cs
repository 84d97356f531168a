using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The old set-up, kept only for the test not yet moved onto the project's views (UI_DepositTestTests, which
/// waits for issue 13's UI_DepositTest view): View builds a panel's view in code; Lib puts a blank library where its
/// Get() finds it. It goes when that test moves.</summary>
public abstract class G4Test : EngineTest, IDisposable
{
	const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	static GameObject viewHolder;
	protected static CollectableItem gummies;

	protected G4Test()
	{
		Forget();
		SoldeNix.ServiceLocator.RegisterService(new ServiceManager());
	}

	public new void Dispose()
	{
		Forget();
		base.Dispose();
	}

	// The statics that outlive EngineLoop.Reset.
	static void Forget()
	{
		foreach (Type t in new[] { typeof(ItemLibrary), typeof(FullItemLibrary), typeof(UILibrary), typeof(AudioLibrary), typeof(SystemToggle), typeof(TextLibrary) })
			t.GetFields(Any).First(f => f.FieldType == t).SetValue(null, null);
		QuestLibrary.servicesAndGameRunning = false;
		UI_DepositTest.heldCell = null;
		NewInventoryRenderer.gummyCell = null;
		((System.Collections.IDictionary)typeof(DepositTest).GetField("deposits", Any).GetValue(null)).Clear();
	}

	protected static T Lib<T>() where T : ScriptableObject
	{
		T lib = New<T>();
		FieldInfo own = typeof(T).GetFields(Any).FirstOrDefault(f => f.IsStatic && f.FieldType == typeof(T));
		if (own != null) { own.SetValue(null, lib); return lib; }
		if (DataLibrary.Get() == null)
		{
			QuestLibrary.servicesAndGameRunning = true;
			typeof(DataManager).GetField("dataLibrary", Any).SetValue(DataManager.I(), New<DataLibrary>());
		}
		typeof(DataLibrary).GetFields().First(f => f.FieldType == typeof(T)).SetValue(DataLibrary.Get(), lib);
		return lib;
	}

	protected static void Libraries(params CollectableItem[] items)
	{
		Wire(Lib<AudioLibrary>());
		Lib<NumberLibrary>();
		Wire(Lib<GraphicsLibrary>());
		gummies = Thing("gummiesitem");
		Lib<FullItemLibrary>().items = items.Append(gummies).ToArray();
		Lib<ItemLibrary>().gummy = gummies;
		UI_ErrorTip.LocalizeStrings();
		UI_Processor.LocalizeStrings();
		InventoryManager.I();
		View<UI_ErrorTip>(p => Add<NewCancel.NewNewTest>(p, "shake"));
		View<UI_InfoDialog>(p => Add<TextMeshProUGUI>(p, "scrollingText"));
		View<UI_ConfirmationDialog>();
	}

	protected static T Item<T>(string name) where T : CollectableItem
	{
		T item = New<T>();
		item.name = item.dispName = item.referenceUUID = name;
		item.sprite = Blank<Sprite>(name);
		return item;
	}

	protected static CollectableItem Thing(string name) => Item<CollectableItem>(name);

	protected static void Use(IInteractable thing)
	{
		var use = new PlayerInteraction(null, null, 0);
		thing.DetermineAction(use);
		use.completeAction(use);
	}

	protected static T New<T>() where T : ScriptableObject => ScriptableObject.CreateInstance<T>();
	protected static InventoryManager Inv => InventoryManager.I();
	protected static GameManager Game => GameManager.I();
	protected static string Text(Component c) => c.GetComponentInChildren<TMP_Text>().text;
	protected static int Has(CollectableItem item) => InventoryManager.PlayerInv().NumberOfThisItem(item);
	protected static void Give(CollectableItem item, int n) { InventoryManager.PlayerInv().Add(item, n, false); }

	protected static Player NewPlayer()
	{
		var player = new GameObject("player").AddComponent<Player>();
		Add<MeshRenderer>(player, "body");
		return player;
	}

	protected static bool PlayerShown => Player.instance.GetComponentInChildren<MeshRenderer>().enabled;

	protected static T View<T>(Action<T> build = null) where T : UI_Panel
	{
		if (!viewHolder) (viewHolder = new GameObject("views")).SetActive(false);
		T panel = Add<T>(viewHolder.transform, typeof(T).Name);
		build?.Invoke(panel);
		Wire(panel, 2);
		((Dictionary<Type, GameObject>)typeof(UIManager).GetField("views", Any).GetValue(UIManager.I()))[typeof(T)] = panel.gameObject;
		return panel;
	}

	protected static T Get<T>() where T : UI_Panel { return UIManager.I().GetPanel<T>(); }

	protected static T Open<T>(Action<T> build = null) where T : UI_Panel
	{
		View(build);
		return Get<T>();
	}

	/// <summary>Each empty public field of the game's c gets a child, art or sound named after it.</summary>
	protected static void Wire(object c, int depth = 1)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object v = f.GetValue(c);
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (f.DeclaringType.Assembly != typeof(UI_Panel).Assembly || (v is UnityEngine.Object o ? o : v != null && !(v is Array a && a.Length == 0))) continue;
			object one = Make(c as Component, f.Name, t, depth);
			if (one == null) continue;
			Array arr = Array.CreateInstance(t, 1);
			arr.SetValue(one, 0);
			f.SetValue(c, f.FieldType.IsArray ? arr : one);
		}
	}

	static object Make(Component parent, string name, Type t, int depth)
	{
		if (t == typeof(AudioSequence))
		{
			var sound = New<AudioSequence>();
			sound.chain = new[] { Blank<AudioClip>(name) };
			return sound;
		}
		if (typeof(ScriptableObject).IsAssignableFrom(t) || t.IsAbstract && t != typeof(TMP_Text) || !typeof(UnityEngine.Object).IsAssignableFrom(t)) return null;
		if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
		{
			var art = (UnityEngine.Object)Activator.CreateInstance(t, true);
			art.name = name;
			return art;
		}
		if (parent == null) return null;
		GameObject go = Obj(parent, name);
		if (t == typeof(GameObject)) return go;
		Component made = go.GetComponent(t) ?? go.AddComponent(t == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : t);
		if (made is ContainedText ct) { ct.textComponent = Add<TextMeshProUGUI>(ct, "t"); ct.container = (RectTransform)ct.transform; }
		else if (made is ListBehaviourHandler lbh) lbh.uiList = go.AddComponent<UI_List>();
		else if (depth > 0 && t.Assembly == typeof(UI_Panel).Assembly) Wire(made, depth - 1);
		return made;
	}

	protected static GameObject Obj(Component parent, string path)
	{
		Transform t = parent.transform;
		foreach (string part in path.Split('/'))
		{
			Transform next = t.Find(part);
			if (next == null) (next = new GameObject(part, typeof(RectTransform)).transform).SetParent(t, false);
			t = next;
		}
		return t.gameObject;
	}

	protected static C Add<C>(Component parent, string path) where C : Component
	{
		GameObject go = Obj(parent, path);
		return go.GetComponent<C>() ?? go.AddComponent<C>();
	}

	protected static ListBehaviourHandler List(Component parent, string path, Action<Transform> cell = null)
	{
		var lbh = Add<ListBehaviourHandler>(parent, path);
		lbh.uiList = lbh.gameObject.AddComponent<UI_List>();
		GameObject btn = Obj(lbh, "cell/btn");
		foreach (Type t in new[] { typeof(Image), typeof(Button), typeof(AltButtonJuice2), typeof(ToolTippableUI) }) btn.AddComponent(t);
		Add<Image>(btn.transform, "icon");
		Add<TextMeshProUGUI>(btn.transform, "amt_bg/amt");
		Add<UI_LinearMeter>(lbh, "cell/meter");
		cell?.Invoke(btn.transform.parent);
		lbh.uiList.sourceItem = btn.transform.parent.gameObject;
		return lbh;
	}

	protected static Transform Cell(ListBehaviourHandler lbh, int i) => lbh.uiList.items[i].transform;
	protected static void Submit(ListBehaviourHandler lbh, int i) { lbh.Submit(lbh.uiList.items[i]); }
	protected static void Select(ListBehaviourHandler lbh, int i) { UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(Cell(lbh, i).Find("btn").gameObject); }

	protected static void HairShop(params CollectableItem[] items) => ShopManager.I().hairShop.availableItems = items.Select(i => new ShopInventory.ShopItem { item = i }).ToArray();

	protected static void ShopCell(Transform c)
	{
		Obj(c, "btn/owned");
		Add<TextMeshProUGUI>(c, "btn/price/priceText");
		Add<Image>(c, "btn/sprite");
		Add<RenderUIMesh>(c, "btn/bottle");
	}

	protected static void PickerView()
	{
		View<UI_FilteredInventoryList>(p => p.renderedItems = List(p, "list", c => { Add<Image>(c, "btn/img"); Add<TextMeshProUGUI>(c, "quant/txt"); }));
	}

	protected static string InfoText()
	{
		UI_InfoDialog d = UI_InfoDialog.instance;
		if (!d || d.closing) return null;
		d.scrollingText.End();
		return d.scrollingText.GetComponent<TMP_Text>().text;
	}

	protected static string TipText()
	{
		return UI_ErrorTip.instance && !UI_ErrorTip.instance.closing ? UI_ErrorTip.instance.textContainer.text : null;
	}

	// The action held (or its axis at value) for one frame.
	protected static void Press(string action, float value = 1f)
	{
		Rewired.ReInput.players.GetPlayer(0).SetAxis(action, value);
		Frames(1);
		Rewired.ReInput.players.GetPlayer(0).SetAxis(action, 0f);
	}

	protected static bool Played(string sound) => GameObject.Find("sound: " + sound) != null;
}
