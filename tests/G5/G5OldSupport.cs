using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SoldeNix;
using SoldeNix.PlatformServices;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The old set-up, kept only for the tests not yet moved onto the project's views (inventory, container, furniture
// editor and coop, which wait for the views of issues 12, 13 and 14; the lead's keyboard test); it goes when they move.
// Services, libraries and views for UIManager.GetPanel. Tree: paths with components after a colon
// (T TMP_Text, I Image, C ContainedText, B a row's button, else a type). Bind fills empty references by name.
public abstract class G5Test : EngineTest, IDisposable
{
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	protected readonly DataLibrary data = Make<DataLibrary>();
	protected readonly ItemLibrary itemLib = Make<ItemLibrary>();
	protected readonly FullItemLibrary fullLib = Make<FullItemLibrary>();
	protected const string Cell = "btn:B btn/icon:I btn/amt_bg/amt:T notification check";
	readonly Transform views;

	protected G5Test()
	{
		ServiceLocator.RegisterService(new ServiceManager());
		QuestLibrary.servicesAndGameRunning = true;
		(data.devSettings, data.graphicsLibrary, data.numberlibrary, data.oobletLibrary) = (Make<DeveloperSettings>(), Make<GraphicsLibrary>(), Make<NumberLibrary>(), Make<OobletLibrary>());
		data.graphicsLibrary.biggerSwatch = data.graphicsLibrary.justForGummies = Blank<Material>("swatch");
		data.numberlibrary.xpCaps = new[] { 100 };
		data.oobletLibrary.speciesData = Array.ConvertAll(new[] { OobletSpecies.chickadingding, OobletSpecies.bee }, s => { var d = Make<OobletSpeciesData>(); (d.species, d.visualName) = (s, s + ""); return d; });
		var audio = Make<AudioLibrary>();
		foreach (FieldInfo f in typeof(AudioLibrary).GetFields().Where(f => f.FieldType == typeof(AudioSequence))) f.SetValue(audio, Make<AudioSequence>());
		Static<DataManager>("dataLibrary", data, ServiceSingleton<DataManager>.I());
		(fullLib.items, UI_DepositTest.heldCell) = (new CollectableItem[0], null);
		Static<ItemLibrary>("loaded", itemLib);
		Static<FullItemLibrary>("loaded", fullLib);
		Static<SystemToggle>("instance", Make<SystemToggle>());
		Static<AudioLibrary>("instance", audio);
		ServiceSingleton<GameManager>.I();
		Rewired.ReInput.controllers.AddJoystick("pad");
		InputController.I();
		Scheme(DeveloperSettings.ControlScheme.keyboardAndMouse);
		(views = new GameObject("views").transform).gameObject.SetActive(false);
		UI_ErrorTip.LocalizeStrings();
		UI_Processor.LocalizeStrings();
		View<UI_ErrorTip>("textContainer:C,NewCancel.NewNewTest").isModal = false;
	}

	public new void Dispose()
	{
		((Dictionary<Type, object>)typeof(ServiceLocator).GetField("services", Any).GetValue(null)).Remove(typeof(IProfanityService));
		(UI_DepositTest.heldCell, QuestLibrary.servicesAndGameRunning) = (null, true);
		foreach (Type t in new[] { typeof(ItemLibrary), typeof(FullItemLibrary), typeof(SystemToggle), typeof(AudioLibrary), typeof(TextLibrary) })
			t.GetFields(Any).First(f => f.IsStatic && f.FieldType == t).SetValue(null, null);
		base.Dispose();
	}

	protected static void WordFilter() => ServiceLocator.RegisterService<IProfanityService>(new Filter());

	sealed class Filter : IProfanityService
	{
		public int CleanProfanity(Region region, string text, out string cleaned) => (cleaned = text.Replace("darn", "****")) == text ? 0 : 1;
	}

	protected static OobletStats Oob(string nick, OobletSpecies s = OobletSpecies.bee) => new OobletStats { NickName = nick, species = s };

	protected TileStuff.TileObject_Furniture Coop(int level, CollectableItem wood)
	{
		(itemLib.oobcoops, itemLib.oobCoops_recipes) = (new CollectableItem[5], new CraftingRecipe[5]);
		for (int i = 0; i < 5; i++)
		{
			var coop = Item<PlaceableItem>("coop");
			(itemLib.oobcoops[i], coop.oobcoopLevel, itemLib.oobCoops_recipes[i]) = (coop, i + 1, Make<CraftingRecipe>());
			itemLib.oobCoops_recipes[i].inItems = new[] { new CraftingRecipe.ProcessorRecipeItem { itm = wood, amt = 2 } };
		}
		(data.textLibrary = Make<TextLibrary>()).oobcoopDescriptions = new[] { "one", "two", "three", "four", "five" };
		Static<TextLibrary>("instance", data.textLibrary);
		UI_OobCoopUI.LocalizeStrings();
		View<UI_OobCoopUpgrade>("oobcoop1/sprite:I oobcoop1/desc:T oobcoop1/circle/lvl:T oobcoop2/sprite:I oobcoop2/desc:T oobcoop2/circle/lvl:T",
			r => r.GetComponent<UI_OobCoopUpgrade>().cost = List(r, "cost", ":UI_LinearMeter icon:I amt_bg/amt:T"));
		return new TileStuff.TileObject_Furniture((PlaceableItem)itemLib.oobcoops[level - 1], SceneTag.playerFarm, Vector3.zero, 0);
	}

	protected static T Make<T>() where T : ScriptableObject => ScriptableObject.CreateInstance<T>();

	protected static void Static<T>(string name, object value, object on = null) => typeof(T).GetField(name, Any).SetValue(on, value);

	protected static T Item<T>(string name, string uuid = null, params ItemTag[] tags) where T : CollectableItem
	{
		var item = Make<T>();
		(item.name, item.dispName, item.referenceUUID, item.tags, item.mesh) = (name, name, uuid ?? name, tags, Blank<Mesh>(name));
		return item;
	}

	protected static GameObject Node(Transform parent, string path, params Type[] components)
	{
		Transform t = parent;
		foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
		{
			Transform child = t?.Find(part);
			if (child == null) (child = new GameObject(part, typeof(RectTransform)).transform).SetParent(t, false);
			t = child;
		}
		foreach (Type c in components.Where(c => t.GetComponent(c) == null)) t.gameObject.AddComponent(c);
		return t.gameObject;
	}

	protected static void Tree(Transform root, string spec)
	{
		foreach (string[] p in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split(':')))
		{
			GameObject go = Node(root, p[0]);
			foreach (string c in p.Length > 1 ? p[1].Split(',') : new string[0])
				if (c == "C") (go.AddComponent<ContainedText>().textComponent = go.AddComponent<TMP_Text>()).GetComponent<ContainedText>().container = (RectTransform)go.transform;
				else if (c != "B") Node(go.transform, "", c == "T" ? typeof(TMP_Text) : c == "I" ? typeof(Image) : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(c)).First(t => t != null));
				else typeof(UnityEngine.Events.UnityEventBase).GetMethod("AddPersistentListener", Any).Invoke(Node(go.transform, "", typeof(Image), typeof(Button), typeof(AltButtonJuice2),
					typeof(ListBehaviourHandler_Element), typeof(ToolTipper), typeof(ToolTippableUI)).GetComponent<Button>().onClick, new object[] { go.GetComponent<ListBehaviourHandler_Element>(), "Click", null });
		}
	}

	protected T View<T>(string spec = "", Action<Transform> build = null) where T : UI_Panel
	{
		var root = Node(views, typeof(T).Name, typeof(Canvas), typeof(T));
		Tree(root.transform, spec);
		build?.Invoke(root.transform);
		Bind(root.GetComponent<T>());
		((Dictionary<Type, GameObject>)typeof(UIManager).GetField("views", Any).GetValue(UIManager.I()))[typeof(T)] = root;
		return root.GetComponent<T>();
	}

	protected static void Bind(Component c, bool deep = true)
	{
		foreach (FieldInfo f in c.GetType().GetFields(Any).Where(f => !f.IsStatic && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null
			&& (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract || f.FieldType == typeof(GameObject))))
		{
			Transform t = c.GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x.name == f.Name);
			if (t == null && f.FieldType == typeof(ListBehaviourHandler)) t = List(c.transform, f.Name, Cell).transform;
			t = t ?? Node(c.transform, f.Name).transform;
			if (f.FieldType == typeof(ContainedText) && !t.GetComponent<ContainedText>()) Tree(t, ":C");
			else if (f.FieldType != typeof(GameObject) && !t.GetComponent(f.FieldType) && deep) Bind(t.gameObject.AddComponent(f.FieldType), false);
			else if (f.FieldType != typeof(GameObject)) Node(t, "", f.FieldType);
			f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)t.gameObject : t.GetComponent(f.FieldType));
		}
	}

	protected static ListBehaviourHandler List(Transform parent, string path, string item)
	{
		var lbh = Node(parent, path, typeof(UI_List), typeof(ListBehaviourHandler)).GetComponent<ListBehaviourHandler>();
		(lbh.uiList = lbh.GetComponent<UI_List>()).sourceItem = Node(lbh.transform, "cell");
		Tree(lbh.uiList.sourceItem.transform, item);
		return lbh;
	}

	protected static GameObject Row(ListBehaviourHandler list, int index) => list.uiList.items[index];

	protected static string Txt(object root, string path) => Find(root, path).GetComponent<TMP_Text>().text;

	protected static bool On(object root, string path) => Find(root, path).gameObject.activeSelf;

	static Transform Find(object root, string path) => (root is GameObject g ? g.transform : ((Component)root).transform).Find(path);

	protected static void Click(ListBehaviourHandler list, int index, bool right = false)
	{
		var e = new PointerEventData(EventSystem.current) { button = right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left };
		ExecuteEvents.Execute(Row(list, index).GetComponentInChildren<Button>().gameObject, e, ExecuteEvents.pointerClickHandler);
	}

	protected static T Open<T>(Action<T> init = null) where T : UI_Panel
	{
		T panel = UIManager.I().GetPanel<T>();
		init?.Invoke(panel);
		Frames(3);
		return panel;
	}

	protected static Rewired.Player Pad => Rewired.ReInput.players.GetPlayer(0);

	protected static void Press(string action)
	{
		Pad.SetButton(action, true);
		EngineLoop.Step(0.1f);
		Pad.SetButton(action, false);
		EngineLoop.Step(0.1f);
	}

	protected static void Later() => EngineLoop.Step(0.5f);

	protected static void Scheme(DeveloperSettings.ControlScheme scheme) => MetaManager.I().SetControlSchemeTo(scheme);

	protected static string ErrorTip() => UI_ErrorTip.instance == null ? null : UI_ErrorTip.instance.textContainer.text;
}
