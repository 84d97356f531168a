using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of UI items made from one source item: ResizeTo clones or removes items so that there are as many as
/// asked. The source item stays hidden under the list (without one, the first item given in the view is the model).
/// </summary>
public class UI_List : MonoBehaviour
{
	public GameObject sourceItem;
	public GameObject[] items = new GameObject[0];

	GameObject Template()
	{
		if (sourceItem == null && items.Length > 0)
		{
			sourceItem = Instantiate(items[0], transform);
			sourceItem.name = items[0].name;
		}
		if (sourceItem != null && sourceItem.activeSelf)
		{
			sourceItem.SetActive(false);
		}
		return sourceItem;
	}

	public void ResizeTo(int count)
	{
		GameObject template = Template();
		if (count == items.Length)
		{
			return;
		}
		if (count > items.Length && template == null)
		{
			Debug.LogError("UI_List " + name + " has no source item");
			return;
		}
		GameObject[] resized = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			if (i < items.Length)
			{
				resized[i] = items[i];
				continue;
			}
			GameObject item = Instantiate(template, transform);
			item.name = template.name;
			item.SetActive(true);
			resized[i] = item;
		}
		for (int i = count; i < items.Length; i++)
		{
			Remove(items[i]);
		}
		items = resized;
	}

	/// <summary>
	/// Removes every item.
	/// </summary>
	public void Reset()
	{
		Template();
		foreach (GameObject item in items)
		{
			Remove(item);
		}
		items = new GameObject[0];
	}

	static void Remove(GameObject item)
	{
		if (item != null)
		{
			// Hidden at once, so that nothing finds it before it goes at the end of the frame.
			item.SetActive(false);
			Destroy(item);
		}
	}

	/// <summary>
	/// The index of the item that is obj or holds it, or -1.
	/// </summary>
	public int GetIndex(GameObject obj)
	{
		return obj == null ? -1 : GetIndexByChild(obj.transform);
	}

	public int GetIndexByChild(Transform child)
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != null && child.IsChildOf(items[i].transform))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The first T in each item, in the items' order.
	/// </summary>
	public List<T> GetComponentsInItems<T>()
	{
		List<T> found = new List<T>();
		foreach (GameObject item in items)
		{
			found.Add(item.GetComponentInChildren<T>());
		}
		return found;
	}
}
