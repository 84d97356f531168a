using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>The program as host/ starts it, past the licence check, on the project's own views and data; a test sets
/// only the state it starts from (pockets, money, a scene object) and picks from the panels' lists.</summary>
public abstract class PocketsAndListsTest : GameTest
{
	protected PocketsAndListsTest()
	{
		BehindTheCheck();
	}

	/// <summary>The player, made from its prefab as the scene loader places it.</summary>
	protected static Player PlayerPlaced() => Object.Instantiate(DataLibrary.Get().playerPrefab2).GetComponent<Player>();

	protected static bool PlayerShown => Player.instance.GetComponentInChildren<MeshRenderer>().enabled;

	protected static InventoryManager Inv => InventoryManager.I();
	protected static GameManager Game => GameManager.I();
	protected static int Has(CollectableItem item) => InventoryManager.PlayerInv().NumberOfThisItem(item);
	protected static void Give(CollectableItem item, int n) { InventoryManager.PlayerInv().Add(item, n, false); }
	protected static T Get<T>() where T : UI_Panel => UIManager.I().GetPanel<T>();
	protected static string Text(Component c) => c.GetComponentInChildren<TMP_Text>().text;
	protected static Transform Row(ListBehaviourHandler list, int i) => list.uiList.items[i].transform;

	/// <summary>A click on a list row's button, as a player's click reaches it.</summary>
	protected static void Pick(ListBehaviourHandler list, int i) { Click(Row(list, i).Find("btn").gameObject); }

	/// <summary>The player uses a scene object with the first context button.</summary>
	protected static void Use(IInteractable thing)
	{
		var use = new PlayerInteraction(null, null, 0);
		thing.DetermineAction(use);
		use.completeAction(use);
	}

	protected static void Select(ListBehaviourHandler list, int i) { EventSystem.current.SetSelectedGameObject(Row(list, i).Find("btn").gameObject); }

	/// <summary>The player's axis at value for one frame.</summary>
	protected static void Tilt(string axis, float value)
	{
		Rewired.ReInput.players.GetPlayer(0).SetAxis(axis, value);
		Frames(1);
		Rewired.ReInput.players.GetPlayer(0).SetAxis(axis, 0f);
		Frames(1);
	}

	protected static string InfoText()
	{
		UI_InfoDialog d = UI_InfoDialog.instance;
		if (!d || d.closing) return null;
		d.scrollingText.End();
		return d.scrollingText.GetComponent<TMP_Text>().text;
	}

	/// <summary>A pointer click on the active object at that path, and one frame.</summary>
	protected static void Tap(string path) { Click(GameObject.Find(path), 1); }

	protected static string TipText()
	{
		return UI_ErrorTip.instance && !UI_ErrorTip.instance.closing ? UI_ErrorTip.instance.textContainer.text : null;
	}
}
