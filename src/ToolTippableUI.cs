/*
 * Shows a tooltip while this UI element is the event system's current selection and is
 * interactable. Each frame, panelType 2 routes to UI_Tooltip_New and other values to the
 * UI_Tooltip variant with that number. Afterwards, any open UI_Tooltip whose version differs from
 * panelType is closed at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToolTippableUI : MonoBehaviour
{
	public bool uiSelected;

	public string tooltipMessage;

	public string aButton;

	public string xButton;

	public string yButton;

	public string bButton;

	public int depthIfApplicable = -1;

	public Vector2 offset;

	public int panelType;

	public bool leftAlign;

	private Selectable selectable;

	private void Awake()
	{
		this.selectable = base.GetComponent<Selectable>();
	}

	private void Update()
	{
		this.uiSelected = this.IsSelected();
		if (this.uiSelected) {
			this.OpenTT();
		}
	}

	public bool IsSelected()
	{
		// An object without a Selectable counts as interactable, so only the selection check
		// applies to it.
		return (!(this.selectable != null) || this.selectable.IsInteractable()) && ManagerSingleton<InputController>.I().GetEventSystem().currentSelectedGameObject == base.gameObject;
	}

	public void OpenTT()
	{
		if (this.panelType == 2)
		{
			this.OpenTTNew();
		}
		else
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_Tooltip>(null, this.panelType).ShowTooltip(base.transform.position, this);
		}
		// With panelType 2, any UI_Tooltip instance whose version is not 2 closes immediately.
		if (UI_Tooltip.instance != null && UI_Tooltip.instance.version != this.panelType)
		{
			UI_Tooltip.instance.InstantClose();
		}
	}

	private void OpenTTNew()
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_Tooltip_New>(null, 0).ShowTooltip(base.transform.position, this);
	}

	/// <summary>
	/// Whatever these set is overwritten by IsSelected on the next Update.
	/// </summary>
	private void UserHasSelected(BaseEventData eventData)
	{
		this.uiSelected = true;
	}

	private void UserHasUnSelected(BaseEventData eventData)
	{
		this.uiSelected = false;
	}
}
