using System;
using UnityEngine;

// Left to move onto the project's views: the worn-items strip lives in the inventory's view (issue 13's UI_Inventory),
// which has not landed; until it does, its test builds the strip as the view would hold it.
public abstract class G7Legacy : G7Test
{
	protected static T Add<T>(Component root, string path) where T : Component
	{
		Transform t = root.transform;
		foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
		{
			Transform c = t.Find(name);
			if (c == null) { c = new GameObject(name, typeof(RectTransform)).transform; c.SetParent(t, false); }
			t = c;
		}
		return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
	}

	protected static ListBehaviourHandler List(Component root, string path, Action<Transform> row)
	{
		var lbh = Add<ListBehaviourHandler>(root, path);
		lbh.uiList = Add<UI_List>(root, path);
		var source = Add<RectTransform>(lbh, "row");
		row(source);
		lbh.uiList.sourceItem = source.gameObject;
		return lbh;
	}
}
