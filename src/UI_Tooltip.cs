using TMPro;
using UnityEngine;

/// <summary>
/// The tooltip of the selected control (ToolTippableUI): its message and its button prompts (a, x, y, b; the rows
/// of empty ones hidden), beside the control. Shown each frame the control is selected; a frame without it closes
/// the tooltip. version is the priority it was opened with (the control's panelType).
/// </summary>
public class UI_Tooltip : UI_Panel, IRecordInstance
{
	public static UI_Tooltip instance;

	public RectTransform box;
	public TMP_Text message;
	/// <summary>
	/// The prompts in the order a, x, y, b.
	/// </summary>
	public TMP_Text[] buttonTexts;
	public Vector2 padding = new Vector2(40f, 30f);

	ToolTippableUI shownFor;
	bool shownThisFrame;

	public int version
	{
		get { return priority; }
	}

	public void RecordInstance()
	{
		instance = this;
	}

	public void ShowTooltip(Vector3 position, ToolTippableUI tt)
	{
		shownFor = tt;
		shownThisFrame = true;
		message.text = tt.tooltipMessage;
		string[] prompts = { tt.aButton, tt.xButton, tt.yButton, tt.bButton };
		for (int i = 0; i < buttonTexts.Length && i < prompts.Length; i++)
		{
			buttonTexts[i].text = prompts[i];
			buttonTexts[i].transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(prompts[i]));
		}
		box.pivot = new Vector2(tt.leftAlign ? 0f : 0.5f, box.pivot.y);
		box.position = position + (Vector3)tt.offset;
		if (tt.depthIfApplicable >= 0)
		{
			Canvas canvas = GetComponent<Canvas>();
			if (canvas != null)
			{
				canvas.sortingOrder = tt.depthIfApplicable;
			}
		}
		FitBox();
	}

	void FitBox()
	{
		Vector2 size = message.GetPreferredValues();
		box.sizeDelta = new Vector2(size.x + padding.x, size.y + padding.y);
	}

	public void InstantClose()
	{
		BeginInstantClose();
	}

	/// <summary>
	/// Shows the open tooltip again from its control, after what it says has changed.
	/// </summary>
	public static void ForceRefresh_S()
	{
		if (instance != null && !instance.closing && instance.shownFor != null)
		{
			instance.ShowTooltip(instance.shownFor.transform.position, instance.shownFor);
		}
	}

	void LateUpdate()
	{
		if (!shownThisFrame && !closing)
		{
			BeginInstantClose();
		}
		shownThisFrame = false;
	}
}
