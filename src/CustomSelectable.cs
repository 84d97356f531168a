using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A Selectable whose moves can be set one direction at a time: a move goes to the control set for its direction,
/// and the directions left empty navigate as usual.
/// </summary>
public class CustomSelectable : Selectable
{
	public Selectable selectOnUp;
	public Selectable selectOnDown;
	public Selectable selectOnLeft;
	public Selectable selectOnRight;

	protected CustomSelectable()
	{
	}

	public override void OnMove(AxisEventData eventData)
	{
		Selectable next = null;
		switch (eventData.moveDir)
		{
			case MoveDirection.Up: next = selectOnUp; break;
			case MoveDirection.Down: next = selectOnDown; break;
			case MoveDirection.Left: next = selectOnLeft; break;
			case MoveDirection.Right: next = selectOnRight; break;
		}
		if (next != null && next.IsActive() && next.IsInteractable() && EventSystem.current != null)
		{
			EventSystem.current.SetSelectedGameObject(next.gameObject);
			return;
		}
		base.OnMove(eventData);
	}
}
