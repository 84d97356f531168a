using UnityEngine;
using UnityEngine.EventSystems;

// The program started on its own data (GameTest); the project's items by name; scene objects made at a path, as a
// scene would hold them.
public abstract class ScenePathTest : GameTest
{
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
