using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Left to move onto the project's views and data: group 6's old set-up: data where its loaders look, the start-up's services, panel views built in code, and a log
/// that fails the test on a caught exception.</summary>
public abstract class G6Legacy : EngineTest, IDisposable
{
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();
	protected readonly DataLibrary data = New<DataLibrary>();
	protected readonly FullItemLibrary items = New<FullItemLibrary>();
	static GameObject shelf;

	protected G6Legacy()
	{
		Console.SetOut(log);
		QuestLibrary.servicesAndGameRunning = true;
		var art = data.graphicsLibrary = New<GraphicsLibrary>();
		art.biggerSwatch = art.maskableUIMaterial = art.justForGummies = art.environmentSwatch = Blank<Material>("swatch");
		art.gummiesMesh = Blank<Mesh>("gummies");
		(data.numberlibrary, data.devSettings, data.playerShopLibrary) = (New<NumberLibrary>(), New<DeveloperSettings>(), New<PlayerShopLibrary>());
		(data.eventLibrary, data.worldLibrary, data.tutorialTextLibrary) = (New<EventLibrary>(), New<WorldLibrary>(), New<TutorialTextLibrary>());
		Set(ServiceSingleton<DataManager>.I(), "dataLibrary", data);
		typeof(GameStartup).GetMethod("StartServices", Any).Invoke(null, null);
		items.items = new CollectableItem[0];
		Set(typeof(FullItemLibrary), "loaded", items);
		Set(typeof(ItemLibrary), "loaded", New<ItemLibrary>());
		Set(typeof(UILibrary), "loaded", New<UILibrary>());
		Set(typeof(AudioLibrary), "instance", New<AudioLibrary>());
		if (UI_ErrorTip.cantAffordThis == null) TextLibrary.LocalizeStrings_Glob();
		(shelf = new GameObject("views")).SetActive(false);
		View<UI_ErrorTip>("textContainer=box box:NewCancel.NewNewTest");
		View<UI_ConfirmationDialog>("text box");
		View<UI_GenericModal>("-modal");
		View<UI_TutorializedText>("-modal text");
	}

	void IDisposable.Dispose()
	{
		Console.SetOut(console);
		Dispose();
		QuestLibrary.servicesAndGameRunning = false;
		foreach (Type t in new[] { typeof(FullItemLibrary), typeof(ItemLibrary), typeof(UILibrary), typeof(FigurineLibrary), typeof(ShopUpgradeStore) }) Set(t, "loaded", null);
		Set(typeof(AudioLibrary), "instance", null);
		Assert.DoesNotContain("Exception: ", log.ToString());
	}

	protected static T New<T>() where T : ScriptableObject => ScriptableObject.CreateInstance<T>();

	protected static void Set(object target, string field, object value)
	{
		Type t = target as Type ?? target.GetType();
		while (t.GetField(field, Any) == null) t = t.BaseType;
		t.GetField(field, Any).SetValue(target is Type ? null : target, value);
	}

	protected static T Item<T>(string name, int basePrice = 10, params ItemTag[] tags) where T : CollectableItem
	{
		T item = New<T>();
		(item.name, item.dispName, item.referenceUUID, item.basePrice, item.tags, item.mesh) = (name, name, name, basePrice, tags, Blank<Mesh>(name));
		return item;
	}

	protected static CollectableItem Item(string name, int basePrice = 10, params ItemTag[] tags) => Item<CollectableItem>(name, basePrice, tags);

	protected static Component Add(Component root, string path, Type t)
	{
		Transform at = root.transform;
		foreach (string part in path.Split('/'))
		{
			Transform child = at.Find(part);
			if (child == null) (child = new GameObject(part, typeof(RectTransform)).transform).SetParent(at, false);
			at = child;
		}
		return at.GetComponent(t) ?? at.gameObject.AddComponent(t);
	}

	static readonly Dictionary<string, Type> aliases = new Dictionary<string, Type> {
		{ "T", typeof(TMP_Text) }, { "C", typeof(ContainedText) }, { "I", typeof(Image) }, { "B", typeof(Button) }, { "W", typeof(RawImage) },
		{ "J", typeof(AltButtonJuice2) }, { "G", typeof(ToolTippableUI) }, { "R", typeof(RenderUIMesh) }, { "S", typeof(SimpleScroller2) } };

	/// <summary>Builds a view's spec under root, setting target's fields: "field[=path]" makes an object of the field's type at path
	/// (a list's row from a "{spec}" after it; arrays "a,b"; "x.y" a field of x; no such field: a plain object), "path:A,B" adds
	/// components by alias or type name, "+Type" adds Type to root and reads on against it, "-modal" clears isModal.</summary>
	protected static void Build(Component root, object target, string spec)
	{
		foreach (Match m in Regex.Matches(spec, @"([^ {]+)(?:\{([^}]*)\})?"))
		{
			string head = m.Groups[1].Value, rows = m.Groups[2].Value;
			string[] fp = head.Split('=', ':');
			if (head == "-modal") ((UI_Panel)target).isModal = false;
			else if (head[0] == '+') target = root.gameObject.AddComponent(FindType(head.Substring(1)));
			else if (head.Contains(':'))
				foreach (string a in fp[1].Split(',')) Make(aliases.TryGetValue(a, out Type t) ? t : FindType(a), root, fp[0], rows);
			else
			{
				object owner = target;
				string[] names = fp[0].Split('.');
				for (int i = 0; i < names.Length - 1; i++)
				{
					FieldInfo nested = owner.GetType().GetField(names[i], Any);
					if (nested.GetValue(owner) == null) nested.SetValue(owner, Activator.CreateInstance(nested.FieldType));
					owner = nested.GetValue(owner);
				}
				FieldInfo f = owner?.GetType().GetField(names[^1], Any);
				string[] paths = (fp.Length > 1 ? fp[1] : names[^1]).Split(',');
				if (f == null) Make(typeof(Transform), root, paths[0], "");
				else if (!f.FieldType.IsArray) f.SetValue(owner, Make(f.FieldType, root, paths[0], rows));
				else
				{
					Array array = Array.CreateInstance(f.FieldType.GetElementType(), paths.Length);
					for (int i = 0; i < paths.Length; i++) array.SetValue(Make(f.FieldType.GetElementType(), root, paths[i], ""), i);
					f.SetValue(owner, array);
				}
			}
		}
	}

	static Type FindType(string name) => typeof(UI_Panel).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType(name);

	static object Make(Type t, Component root, string path, string rows)
	{
		if (t == typeof(GameObject)) return Add(root, path, typeof(Transform)).gameObject;
		if (t == typeof(ListBehaviourHandler)) return List(root, path, rows);
		if (typeof(TMP_Text).IsAssignableFrom(t)) return Add(root, path, typeof(TextMeshProUGUI));
		Component c = Add(root, path, t);
		if (c is UI_Tabs tabs) tabs.lbh = List(root, path, "t:T");
		if (c is ContainedText ct) (ct.textComponent, ct.container) = ((TMP_Text)Make(typeof(TMP_Text), root, path, ""), (RectTransform)ct.transform);
		return c;
	}

	protected static ListBehaviourHandler List(Component root, string path, string rowSpec = "")
	{
		var lbh = (ListBehaviourHandler)Add(root, path, typeof(ListBehaviourHandler));
		lbh.uiList = (UI_List)Add(root, path, typeof(UI_List));
		Component row = Add(lbh, "row", typeof(Transform));
		lbh.uiList.sourceItem = row.gameObject;
		Build(row, null, rowSpec);
		return lbh;
	}

	protected static T View<T>(string spec = "", Action<T> fill = null) where T : UI_Panel
	{
		var go = new GameObject(typeof(T).Name, typeof(RectTransform));
		go.transform.SetParent(shelf.transform, false);
		T panel = go.AddComponent<T>();
		Build(panel, panel, spec);
		fill?.Invoke(panel);
		((Dictionary<Type, GameObject>)typeof(UIManager).GetField("views", Any).GetValue(UIManager.I()))[typeof(T)] = go;
		return panel;
	}

	protected static T Open<T>() where T : UI_Panel => UIManager.I().GetPanel<T>();

	protected static bool IsOpen<T>() where T : UI_Panel => UIManager.I().GetOpenPanel<T>() != null;

	protected static Transform Row(ListBehaviourHandler lbh, int i) => lbh.uiList.items[i].transform;

	protected static void Pick(ListBehaviourHandler lbh, int i) => lbh.Submit(lbh.uiList.items[i]);

	protected static string Str(Component root, string path = null) => (path == null ? root : root.transform.Find(path)).GetComponentInChildren<TMP_Text>(true).text;

	protected static bool On(Component root, string path) => root.transform.Find(path).gameObject.activeSelf;

	protected static string Error() => UIManager.I().GetOpenPanel<UI_ErrorTip>()?.textContainer.text;

	protected static void Press(string action)
	{
		var player = Rewired.ReInput.players.GetPlayer(0);
		player.SetButton(action, true);
		EngineLoop.Step(0.1f);
		player.SetButton(action, false);
		EngineLoop.Step(0.1f);
	}

	protected static bool CancelCloses(UI_Panel panel)
	{
		Frames(3);
		Press("Cancel");
		return panel.closing;
	}

	protected static void ShopView<T>() where T : UI_OobnetShop
	{
		View<T>("list{+UI_OobnetShopItem icon nameText=n priceText=p ownedText=owned exclusiveTag=x btn:B} categoryTabs=tabs");
		View<UI_Oobnet_Purchase>(string.Join(" purchasePanel.", "", "nameText=n", "supplierText=s", "priceText=p", "moneyText=m", "icon=i", "youOwnAmount=own/n"));
	}

	protected static void BrowserViews()
	{
		ShopView<UI_OobnetGroceries>();
		View<UI_OobnetModal>();
		View<UI_OobnetOverlay>("addressBar=a loadingScreen=l loadingBar=l/b");
		View<UI_OobnetHome>("petitionTab=tabs/p oobleLogo=logo,shadow furnBtn:T clothingBtn:T groceryBtn:T petitionBtn:T plennysBtn:T furnBtn clothingBtn groceryBtn petitionBtn plennysBtn");
	}
}
