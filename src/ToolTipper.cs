/*
 * Drives a button-hint tooltip for the selected UI element. Each frame it checks whether this
 * element is the current, interactable selection and, if so, passes itself to the UI_Tooltipper
 * panel. The hint text lives in the button and click strings; the Set methods put a label into
 * either the click slot or the button slot depending on the control scheme.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToolTipper : MonoBehaviour
{
	public bool uiSelected;

	public string btn0;

	public string btn1;

	public string btn2;

	public string btn3;

	public string click0;

	public string click1;

	public string stackModifier;

	public int depthIfApplicable = -1;

	public Vector2 offset;

	public bool leftAlign;

	private Selectable selectable;

	/// <summary>
	/// Builds a new array on each read, always in the order btn0 to btn3, click0, click1,
	/// stackModifier.
	/// </summary>
	internal string[] allStrings
	{
		get
		{
			return new string[]
			{
				this.btn0,
				this.btn1,
				this.btn2,
				this.btn3,
				this.click0,
				this.click1,
				this.stackModifier
			};
		}
	}

	private void Awake()
	{
		this.selectable = base.GetComponent<Selectable>();
	}

	private void Update()
	{
		this.uiSelected = this.IsSelected();
		if (this.uiSelected)
		{
			this.OpenTT();
		}
	}

	public bool IsSelected()
	{
		return (!(this.selectable != null) || this.selectable.IsInteractable()) && ManagerSingleton<InputController>.I().GetEventSystem().currentSelectedGameObject == base.gameObject;
	}

	public void OpenTT()
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_Tooltipper>(null, 0).ShowTooltip(base.transform.position, this);
	}

	private void UserHasSelected(BaseEventData eventData)
	{
		this.uiSelected = true;
	}

	private void UserHasUnSelected(BaseEventData eventData)
	{
		this.uiSelected = false;
	}

	/// <summary>
	/// With keyboard and mouse, the label goes to click0 and btn0 is cleared; under any other
	/// scheme it is the reverse, so only one of the pair is ever set.
	/// </summary>
	internal void SetBtn0OrMouseClick0(string str)
	{
		if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)
		{
			this.click0 = str;
			this.btn0 = "";
		}
		else
		{
			this.click0 = "";
			this.btn0 = str;
		}
	}

	internal void SetBtn1OrMouseClick1(string str)
	{
		if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)
		{
			this.click1 = str;
			this.btn1 = "";
		}
		else
		{
			this.click1 = "";
			this.btn1 = str;
		}
	}
}
