using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives a UI_List: FillList sizes it and renders each item through renderDelegate; a click on an item (its
/// ListBehaviourHandler_Element), selecting it, a right click, and the menu-action and split-stack buttons while it
/// is selected call the other delegates with the item's index and root.
/// </summary>
public class ListBehaviourHandler : MonoBehaviour
{
	public delegate void ItemDelegate(int index, Transform root);

	public UI_List uiList;

	public ItemDelegate renderDelegate;
	public ItemDelegate selectDelegate;
	public ItemDelegate deselectDelegate;
	public ItemDelegate submitDelegate;
	public ItemDelegate doubleSubmitDelegate;
	public ItemDelegate rightClickDelegate;
	public ItemDelegate xButtonDelegate;
	public ItemDelegate stackButtonDelegate;

	/// <summary>
	/// Two submits of one item closer than this (unscaled seconds) make a double submit.
	/// </summary>
	public float doubleSubmitTime = 0.4f;

	readonly HashSet<GameObject> hooked = new HashSet<GameObject>();
	int lastSubmitIndex = -1;
	float lastSubmitTime;

	UI_List List()
	{
		if (uiList == null)
		{
			uiList = GetComponent<UI_List>();
		}
		return uiList;
	}

	public void FillList(int count)
	{
		List().ResizeTo(count);
		for (int i = 0; i < uiList.items.Length; i++)
		{
			Hook(uiList.items[i]);
		}
		Refresh();
	}

	/// <summary>
	/// Renders every item again.
	/// </summary>
	public void Refresh()
	{
		for (int i = 0; i < List().items.Length; i++)
		{
			if (renderDelegate != null)
			{
				renderDelegate(i, uiList.items[i].transform);
			}
		}
	}

	/// <summary>
	/// Forgets every delegate and empties the list.
	/// </summary>
	public void Reset()
	{
		renderDelegate = null;
		selectDelegate = null;
		deselectDelegate = null;
		submitDelegate = null;
		doubleSubmitDelegate = null;
		rightClickDelegate = null;
		xButtonDelegate = null;
		stackButtonDelegate = null;
		lastSubmitIndex = -1;
		List().Reset();
	}

	void Hook(GameObject item)
	{
		if (!hooked.Add(item))
		{
			return;
		}
		foreach (ListBehaviourHandler_Element element in item.GetComponentsInChildren<ListBehaviourHandler_Element>(true))
		{
			element.Init(this);
		}
		// Selection events go to the controls themselves, which may lie below the item's root; a row may hold several
		// (one shown at a time, or one a choice).
		Selectable[] controls = item.GetComponentsInChildren<Selectable>(true);
		foreach (GameObject target in controls.Length > 0 ? System.Array.ConvertAll(controls, c => c.gameObject) : new[] { item })
		{
			AltButtonJuice2.AddUIEvent(data => Call(selectDelegate, item), EventTriggerType.Select, target);
			AltButtonJuice2.AddUIEvent(data => Call(deselectDelegate, item), EventTriggerType.Deselect, target);
			AltButtonJuice2.AddUIEvent(data =>
			{
				PointerEventData pointer = data as PointerEventData;
				if (pointer != null && pointer.button == PointerEventData.InputButton.Right)
				{
					Call(rightClickDelegate, item);
				}
			}, EventTriggerType.PointerClick, target);
		}
	}

	void Call(ItemDelegate action, GameObject item)
	{
		int index = uiList.GetIndex(item);
		if (action != null && index >= 0)
		{
			action(index, uiList.items[index].transform);
		}
	}

	/// <summary>
	/// An item (or something in it) was clicked; a second click on it soon after is a double submit when anything
	/// listens for one.
	/// </summary>
	public void Submit(GameObject clicked)
	{
		int index = List().GetIndex(clicked);
		if (index < 0)
		{
			return;
		}
		bool isDouble = index == lastSubmitIndex && Time.unscaledTime - lastSubmitTime < doubleSubmitTime;
		lastSubmitIndex = isDouble ? -1 : index;
		lastSubmitTime = Time.unscaledTime;
		if (isDouble && doubleSubmitDelegate != null)
		{
			doubleSubmitDelegate(index, uiList.items[index].transform);
		}
		else if (submitDelegate != null)
		{
			submitDelegate(index, uiList.items[index].transform);
		}
	}

	/// <summary>
	/// Selects the item at index, or the last one if the list is now shorter.
	/// </summary>
	public void TryToSelectIndex_FallBacktoClosest(int index)
	{
		if (List().items.Length == 0)
		{
			return;
		}
		index = Mathf.Clamp(index, 0, uiList.items.Length - 1);
		// The row itself, else the nearest row that has something to select (a row may hide its button).
		for (int d = 0; d < uiList.items.Length; d++)
		{
			foreach (int i in new[] { index + d, index - d })
			{
				if (i >= 0 && i < uiList.items.Length && uiList.items[i].GetComponentInChildren<Selectable>() != null)
				{
					ManagerSingleton<UIManager>.I().SelectAButton(uiList.items[i].transform);
					return;
				}
			}
		}
	}

	int SelectedIndex()
	{
		if (EventSystem.current == null || EventSystem.current.currentSelectedGameObject == null || List() == null)
		{
			return -1;
		}
		return uiList.GetIndex(EventSystem.current.currentSelectedGameObject);
	}

	void Update()
	{
		if (xButtonDelegate == null && stackButtonDelegate == null)
		{
			return;
		}
		int index = SelectedIndex();
		if (index < 0)
		{
			return;
		}
		InputController input;
		Rewired.Player player;
		InputController.GetInputObjects(out input, out player);
		if (xButtonDelegate != null && input.MenuActionBtn(player))
		{
			xButtonDelegate(index, uiList.items[index].transform);
		}
		else if (stackButtonDelegate != null && input.SplitStackBtn())
		{
			stackButtonDelegate(index, uiList.items[index].transform);
		}
	}
}
