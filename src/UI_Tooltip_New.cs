using TMPro;
using UnityEngine;

/// <summary>
/// The newer tooltip of a selected control (ToolTippableUI of panel type 2): its message in a box beside the
/// control, shown each frame the control is selected; a frame without it closes the tooltip.
/// </summary>
public class UI_Tooltip_New : UI_Panel, IRecordInstance
{
	public static UI_Tooltip_New instance;

	public RectTransform box;
	public ContainedText message;

	bool shownThisFrame;

	public void RecordInstance()
	{
		instance = this;
	}

	public void ShowTooltip(Vector3 position, ToolTippableUI tt)
	{
		shownThisFrame = true;
		message.SetText(tt.tooltipMessage);
		box.pivot = new Vector2(tt.leftAlign ? 0f : 0.5f, box.pivot.y);
		box.position = position + (Vector3)tt.offset;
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
