/*
 * Base for tests that run with the player prefab instantiated from the data library and a tagged
 * main camera carrying CameraLerp. NewInventoryRenderer.gummyCell is cleared on construction and
 * on Dispose, so no cell carries over between tests. The helpers read common UI and manager state,
 * build components on inactive objects so setup runs before they wake, create missing scene paths,
 * and drive clicks and interactions directly without input or frames.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

// The world on the project's own data: the player as the game spawns it, the camera a scene holds, and the
// scene objects and state each test starts from.
public abstract class SpawnedPlayerTest : GameTest
{
	/// <summary>
	/// These flags let Call reach private and static methods as well as public ones.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	protected readonly Player player;

	protected SpawnedPlayerTest()
	{
		NewInventoryRenderer.gummyCell = null;
		player = Object.Instantiate(DataLibrary.Get().playerPrefab2).GetComponent<Player>();
		new GameObject("Main Camera", typeof(Camera), typeof(CameraLerp)) { tag = "MainCamera" };
	}

	public new void Dispose()
	{
		NewInventoryRenderer.gummyCell = null;
		base.Dispose();
	}

	/// <summary>
	/// The method is found by name alone, so an overloaded name makes GetMethod throw an ambiguity
	/// error, and a missing name gives null, which fails at Invoke.
	/// </summary>
	protected static object Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, All).Invoke(target, args);

	protected static T Build<T>(System.Action<T> setup) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		// The object stays inactive while the component is added and set up, so Unity runs Awake
		// and OnEnable only at SetActive(true), after setup has filled the fields.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		setup(c);
		go.SetActive(true);
		return c;
	}

	protected static T Item<T>(string name) where T : CollectableItem => (T)Item(name);

	protected static List<string> Played() => AudioManager.I().GetComponentsInChildren<AudioSource>().Select(a => a.clip.name).ToList();
	protected static GameManager.GameState State() => GameManager.I().currentState;
	protected static Transform CamOn() => CameraLerp.instance.cameraTarget;
	protected static InventoryContainer Inv() => InventoryManager.PlayerInv();
	protected static InventoryManager IM => InventoryManager.I();
	protected static string ErrorShown() => UI_ErrorTip.instance?.textContainer.text;
	protected static string Asked() => UI_ConfirmationDialog.instance.text.text;
	protected static void Yes() => UI_ConfirmationDialog.instance.Yes();
	protected static void Scheme(DeveloperSettings.ControlScheme s) => MetaManager.I().UserPrefs().controlMode = (int)s;
	/// <summary>
	/// Gone passes if the object is destroyed or is a UI_Panel that is still closing; otherwise the
	/// failure message names the object.
	/// </summary>
	protected static void Gone(Object o) => Xunit.Assert.True(o == null || o is UI_Panel p && p.closing, o + " is there");

	protected static string InfoShown()
	{
		// The scrolling text is ended first, so the whole message is returned and not only the
		// letters revealed so far.
		UI_InfoDialog.instance.scrollingText.End();
		return UI_InfoDialog.instance.scrollingText.GetComponent<TMP_Text>().text;
	}

	/// <summary>A scene object at that path under parent (made where missing), as a scene would hold it.</summary>
	protected static Transform Kid(Transform parent, string path)
	{
		// Each segment is looked up under the current parent and made with a RectTransform when
		// absent. For example, Kid(root, "a/b") with only a present reuses a and creates b under
		// it.
		foreach (string part in path.Split('/'))
		{
			// With a null parent the lookup is skipped, the first segment is made at the scene
			// root, and later segments nest under it.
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

	protected static void Click(GameObject item, bool right = false)
	{
		var click = new PointerEventData(EventSystem.current);
		click.button = right ? PointerEventData.InputButton.Right : click.button;
		// The click is sent to the item's child named btn, which must exist, and uses the right
		// button only when right is true.
		ExecuteEvents.Execute(item.transform.Find("btn").gameObject, click, ExecuteEvents.pointerClickHandler);
	}

	protected static PlayerInteraction Use(MonoBehaviour interactor, int btn, InventoryCell held = null)
	{
		// An Interactable is reused or added on the interactor's object and pointed at it. A
		// PlayerInteraction with the held cell, or an empty one, then determines and completes its
		// action at once, with no frames passing.
		Interactable target = interactor.GetComponent<Interactable>() ?? interactor.gameObject.AddComponent<Interactable>();
		target.interactor = interactor;
		var i = new PlayerInteraction(target, held ?? new InventoryCell(), btn);
		i.DetermineAction();
		i.Complete();
		return i;
	}

	protected static OobletStats Ooblet(string nick, OobletSpecies species = OobletSpecies.bee)
	{
		return new OobletStats { species = species, NickName = nick };
	}

	protected static PlayerOoblet Follower(OobletStats stats)
	{
		PlayerOoblet po = OobletManager.I().MakePlayerOoblet_Existing(stats);
		// The new player ooblet follows Player.instance, which the constructor's prefab provides.
		po.InstanceAsFollowBaby(Player.instance.transform);
		return po;
	}
}
