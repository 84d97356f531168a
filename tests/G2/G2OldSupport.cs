using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Group 2's world: the services on libraries made here, a player, a camera, and views of common panels.
public abstract class G2OldTest : EngineTest, IDisposable
{
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	protected readonly DataLibrary lib = New<DataLibrary>();
	protected readonly FullItemLibrary items = New<FullItemLibrary>();
	protected readonly AudioLibrary sounds = New<AudioLibrary>();
	protected readonly Player player;

	protected G2OldTest()
	{
		QuestLibrary.servicesAndGameRunning = true;
		NewInventoryRenderer.gummyCell = null;
		lib.devSettings = New<DeveloperSettings>();
		lib.numberlibrary = New<NumberLibrary>();
		lib.graphicsLibrary = New<GraphicsLibrary>();
		lib.cameraLibrary = New<CameraLibrary>();
		lib.cameraLibrary.defaultSetting = New<CameraSetting>();
		lib.playerAnimationLibrary = New<PlayerAnimationLibrary>();
		lib.playerAnimationLibrary.playerIdles = Enumerable.Range(0, 30).Select(i => "idle" + i).ToArray();
		lib.npcLibrary = New<NPCLibrary>();
		lib.worldLibrary = New<WorldLibrary>();
		lib.unlockLibrary = New<UnlockLibrary>();
		lib.oobletLibrary = New<OobletLibrary>();
		Set(DataManager.I(), "dataLibrary", lib);
		SoldeNix.ServiceLocator.RegisterService(new ServiceManager());
		items.items = new CollectableItem[0];
		sounds.ambiences = new AudioLibrary.AmbientAudioProperties[0];
		sounds.errorSound = Sound("error");
		var figurines = New<FigurineLibrary>();
		figurines.figurines = new FigurineItem[0];
		Libraries(items, sounds, New<ItemLibrary>(), figurines);
		TextLibrary.LocalizeStrings_Glob();
		Transform p = new GameObject("Player").transform;
		Kid<PlayerAnimator>(p, "allPieces");
		Kid(Kid<ToolJoint>(p, "hand").transform, "tool");
		player = p.gameObject.AddComponent<Player>();
		new GameObject("cam").AddComponent<CameraLerp>();
		var tip = View<UI_ErrorTip>();
		tip.textContainer = Kid<ContainedText>(tip.transform, "text");
		tip.textContainer.textComponent = Kid<TMP_Text>(tip.transform, "text");
		tip.textContainer.container = (RectTransform)tip.textContainer.transform;
		Kid<NewCancel.NewNewTest>(tip.transform, "text");
		var info = View<UI_InfoDialog>();
		info.scrollingText = Kid<NewScrollingText>(info.transform, "box/text");
		Kid<TMP_Text>(info.transform, "box/text");
		Kid<WobbleDriver>(info.transform, "box");
		var yes = View<UI_ConfirmationDialog>();
		yes.text = Kid<TMP_Text>(yes.transform, "box/text");
		yes.box = (RectTransform)yes.text.transform.parent;
		var alert = View<UI_BetterLittleAlert>();
		alert.isModal = false;
		alert.message = Kid<TMP_Text>(alert.transform, "text");
	}

	static void Libraries(object items, object sounds, object itemLib, object figurines)
	{
		Set(typeof(FullItemLibrary), "loaded", items);
		Set(typeof(AudioLibrary), "instance", sounds);
		Set(typeof(ItemLibrary), "loaded", itemLib);
		Set(typeof(FigurineLibrary), "loaded", figurines);
	}

	public new void Dispose()
	{
		QuestLibrary.servicesAndGameRunning = false;
		NewInventoryRenderer.gummyCell = null;
		Libraries(null, null, null, null);
		base.Dispose();
	}

	protected static void Set(object target, string field, object value)
	{
		Type t = target as Type ?? target.GetType();
		while (t.GetField(field, All) == null) t = t.BaseType;
		t.GetField(field, All).SetValue(target is Type ? null : target, value);
	}

	protected static object Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, All).Invoke(target, args);

	protected static T Build<T>(Action<T> setup) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		setup(c);
		go.SetActive(true);
		return c;
	}

	protected static T New<T>(string name = null) where T : ScriptableObject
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

	protected static AudioSequence Sound(string clip)
	{
		AudioSequence s = New<AudioSequence>(clip);
		s.chain = new[] { Blank<AudioClip>(clip) };
		return s;
	}

	protected static List<string> Played() => AudioManager.I().GetComponentsInChildren<AudioSource>().Select(a => a.clip.name).ToList();
	protected static GameManager.GameState State() => GameManager.I().currentState;
	protected static Transform CamOn() => CameraLerp.instance.cameraTarget;
	protected static InventoryContainer Inv() => InventoryManager.PlayerInv();
	protected static InventoryManager IM => InventoryManager.I();
	protected static string ErrorShown() => UI_ErrorTip.instance?.textContainer.text;
	protected static string Asked() => UI_ConfirmationDialog.instance.text.text;
	protected static void Yes() => UI_ConfirmationDialog.instance.Yes();
	protected static void Scheme(DeveloperSettings.ControlScheme s) => MetaManager.I().UserPrefs().controlMode = (int)s;
	protected static void Gone(UnityEngine.Object o) => Assert.True(o == null || o is UI_Panel p && p.closing, o + " is there");

	protected static string InfoShown()
	{
		UI_InfoDialog.instance.scrollingText.End();
		return UI_InfoDialog.instance.scrollingText.GetComponent<TMP_Text>().text;
	}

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

	protected static T View<T>() where T : UI_Panel
	{
		Transform holder = new GameObject("views").transform;
		holder.gameObject.SetActive(false);
		T panel = Kid<T>(holder, typeof(T).Name);
		((Dictionary<Type, GameObject>)typeof(UIManager).GetField("views", All).GetValue(UIManager.I()))[typeof(T)] = panel.gameObject;
		return panel;
	}

	protected void TaskView(TownProjects.TownProjectTag tag)
	{
		lib.worldLibrary.townProjects = new[] { New<TownProjects.TownProject>() };
		lib.worldLibrary.townProjects[0].tag = tag;
		var task = View<UI_TinstleTaskInitiate>();
		task.camSetting = New<CameraSetting>();
		task.camOffsets = task.camOffsets2 = new float[12];
		task.tpheader = task.toDoContainer = task.requirementContianer = Kid<ContainedText>(task.transform, "text");
		Kid<TMP_Text>(task.transform, "text");
		task.fitter = Kid<MyContentSizeFitter>(task.transform, "text");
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

	protected static OobletListRenderer OobletRows(Transform parent, UI_Panel panel)
	{
		var r = Kid<OobletListRenderer>(parent, "ooblets");
		r.panelIBelongTo = panel ?? r.gameObject.AddComponent<UI_Panel>();
		r.list = List(r.transform, "btn/mobletHook");
		r.prefab = r.list.uiList.sourceItem;
		foreach (string t in new[] { "oobletName/GameObject/name", "oobletLevel/GameObject/n", "status/n" })
			Kid<TMP_Text>(r.prefab.transform, "btn/" + t);
		Kid<UI_LinearMeter>(r.prefab.transform, "btn/xp");
		Kid<ToolTipper>(r.prefab.transform, "btn");
		r.scroller = Kid<SimpleScroller2>(r.transform, "mask");
		((RectTransform)r.scroller.transform).sizeDelta = new Vector2(100, 300);
		return r;
	}

	protected static void Click(GameObject item, bool right = false)
	{
		var click = new PointerEventData(EventSystem.current);
		click.button = right ? PointerEventData.InputButton.Right : click.button;
		ExecuteEvents.Execute(item.transform.Find("btn").gameObject, click, ExecuteEvents.pointerClickHandler);
	}

	protected static void Press(string action)
	{
		Rewired.Player p = Rewired.ReInput.players.GetPlayer(0);
		p.SetButton(action, true);
		EngineLoop.Step(0.1f);
		p.SetButton(action, false);
		EngineLoop.Step(0.1f);
	}

	protected static PlayerInteraction Use(MonoBehaviour interactor, int btn, InventoryCell held = null)
	{
		Interactable target = interactor.GetComponent<Interactable>() ?? interactor.gameObject.AddComponent<Interactable>();
		target.interactor = interactor;
		var i = new PlayerInteraction(target, held ?? new InventoryCell(), btn);
		i.DetermineAction();
		i.Complete();
		return i;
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

	protected static PlayerOoblet Follower(OobletStats stats)
	{
		PlayerOoblet po = OobletManager.I().MakePlayerOoblet_Existing(stats);
		po.InstanceAsFollowBaby(Player.instance.transform);
		return po;
	}
}
