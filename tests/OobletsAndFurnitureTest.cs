using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>The program as host/ starts it, past the licence check, on the project's own views and data; a test sets
/// only the state it starts from (pockets, ooblets, furniture in place, a scene object).</summary>
public abstract class OobletsAndFurnitureTest : GameTest
{
	protected OobletsAndFurnitureTest()
	{
		BehindTheCheck();
	}

	protected static T Get<T>() where T : UI_Panel => UIManager.I().GetPanel<T>();
	protected static GameObject Row(ListBehaviourHandler list, int i) => list.uiList.items[i];
	protected static string Txt(Component root, string path) => root.transform.Find(path).GetComponent<TMP_Text>().text;
	protected static string Txt(GameObject root, string path) => Txt(root.transform, path);
	protected static bool On(GameObject root, string path) => root.transform.Find(path).gameObject.activeSelf;
	protected static OobletStats Oob(string nick, OobletSpecies s = OobletSpecies.bee) => new OobletStats { NickName = nick, species = s };

	/// <summary>A click on a list row's button, the left or the right mouse button.</summary>
	protected static void Click(ListBehaviourHandler list, int i, bool right = false)
	{
		GameObject btn = Row(list, i).GetComponentInChildren<UnityEngine.UI.Button>().gameObject;
		var e = new PointerEventData(EventSystem.current) { button = right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left };
		ExecuteEvents.Execute(btn, e, ExecuteEvents.pointerClickHandler);
	}

	/// <summary>A piece of furniture in place, as its scene builds it from the save.</summary>
	protected static TileStuff.TileObject_Furniture Placed(string item, SceneTag scene)
	{
		var tile = new TileStuff.TileObject_Furniture((PlaceableItem)Item(item), scene, Vector3.zero, 0);
		tile.Render();
		return tile;
	}

	/// <summary>The player uses a scene object with the first context button.</summary>
	protected static void Use(IInteractable thing)
	{
		var use = new PlayerInteraction(null, null, 0);
		thing.DetermineAction(use);
		use.completeAction(use);
		Frames(3);
	}

	/// <summary>A pointer click on the active object at that path, and one frame.</summary>
	protected static void Tap(string path) { Click(GameObject.Find(path), 1); }

	protected static string ErrorTip() => UI_ErrorTip.instance == null ? null : UI_ErrorTip.instance.textContainer.text;
}
