using UnityEngine;

// The program as host/ starts it, its UIManager up, on the project's own views and data (src/Resources).
public abstract class UIReadyTest : GameTest
{
	protected UIReadyTest()
	{
		UIManager.I();
	}

	protected static int Held(CollectableItem item) { return InventoryManager.PlayerInv().NumberOfThisItem(item); }
	// The player's prefab, put in the scene as GameManager places it.
	protected static Player PlayerAt(Vector3 at)
	{
		Player p = Object.Instantiate(DataLibrary.Get().playerPrefab2).GetComponent<Player>();
		p.transform.position = at;
		return p;
	}
	protected static string Said() { return UI_NewDialogueBubble.instance.text.text; }
}
