using UnityEngine;
using UnityEngine.EventSystems;

// Group 0's set-up: the program started on its own data (GameTest); the project's items by name; scene objects made
// as a scene would hold them.
public abstract class G0Test : GameTest
{
	protected G0Test()
	{
		ForeignLibraries.LetGo();
	}

	protected static DataLibrary Data => DataLibrary.Get();

	protected static T Item<T>(string name) where T : CollectableItem
	{
		return (T)FullItemLibrary.Get().GetItem(name);
	}

	// T on the scene object at path under root, made if missing.
	protected static T Add<T>(Component root, string path) where T : Component
	{
		Transform t = root.transform;
		foreach (string name in path.Split('/'))
		{
			Transform c = t.Find(name);
			if (c == null) (c = new GameObject(name, typeof(RectTransform)).transform).SetParent(t, false);
			t = c;
		}
		return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
	}

	protected static void Click(Component c, PointerEventData.InputButton b = 0)
	{
		ExecuteEvents.Execute(c.gameObject, new PointerEventData(null) { button = b }, ExecuteEvents.pointerClickHandler);
	}
}

// Tests of other groups that still build their own libraries leave them in the libraries' static caches; until they
// move onto the project's data, those are let go here, so that each Get() loads the project's own asset as at start-up.
static class ForeignLibraries
{
	static readonly (System.Type, string)[] caches = { (typeof(ItemLibrary), "loaded"), (typeof(FullItemLibrary), "loaded"), (typeof(UILibrary), "loaded"),
		(typeof(AudioLibrary), "instance"), (typeof(LocalizedLibrary), "loaded"), (typeof(TextLibrary), "instance"), (typeof(FigurineLibrary), "loaded"), (typeof(SystemToggle), "instance") };

	public static void LetGo()
	{
		const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
		foreach (var (type, field) in caches)
			type.GetField(field, any)?.SetValue(null, null);
		LocalizedLibrary.runtimeTurnedOnLoc = false;
	}
}
