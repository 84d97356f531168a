using System;
using TMPro;
using UnityEngine;

// Group 3's tests: the program as host/ starts it, on the project's own views and data (src/Resources).
public abstract class G3Test : GameTest
{
	protected G3Test()
	{
		// Other groups' tests still leave libraries of their own in these caches; forgotten, the game loads its own.
		foreach (var (type, field) in new[] { (typeof(ItemLibrary), "loaded"), (typeof(FullItemLibrary), "loaded"), (typeof(AudioLibrary), "instance"), (typeof(SystemToggle), "instance"), (typeof(TextLibrary), "instance") })
			type.GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		UIManager.I();
	}

	protected static CollectableItem Item(string name) { return FullItemLibrary.Get().GetItem(name); }
	protected static int Held(CollectableItem item) { return InventoryManager.PlayerInv().NumberOfThisItem(item); }
	protected static Player PlayerAt(Vector3 at) { return new GameObject("Player") { transform = { position = at } }.AddComponent<Player>(); }
	protected static string Said() { return UI_NewDialogueBubble.instance.text.text; }

	// Kept for the lead's UI_ConfirmationDialogTests until the dialog's own view is on main.
	protected static void DialogView()
	{
		if (UIManager.I().GetPanelPrefabByType(typeof(UI_ConfirmationDialog)) != null) return;
		var holder = new GameObject("views");
		holder.SetActive(false);
		var v = new GameObject("UI_ConfirmationDialog", typeof(RectTransform)).AddComponent<UI_ConfirmationDialog>();
		v.transform.SetParent(holder.transform, false);
		v.box = (RectTransform)v.transform;
		v.text = new GameObject("text", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
		v.text.transform.SetParent(v.transform, false);
		new GameObject("nuh", typeof(RectTransform)).AddComponent<AltButtonJuice2>().transform.SetParent(v.transform, false);
		((System.Collections.Generic.Dictionary<Type, GameObject>)typeof(UIManager).GetField("views", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(UIManager.I()))[typeof(UI_ConfirmationDialog)] = v.gameObject;
	}
}
