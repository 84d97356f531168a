using TMPro;
using UnityEngine;

/// <summary>
/// The button-prompt tooltip of the selected control (ToolTipper): a row per prompt in ToolTipper.allStrings
/// order, the rows of empty ones hidden, beside the control. Shown each frame the control is selected; a frame
/// without it closes the tooltip.
/// </summary>
public class UI_Tooltipper : UI_Panel, IRecordInstance
{
	public static UI_Tooltipper instance;

	public RectTransform box;
	public TMP_Text[] promptTexts;
	public Vector2 padding = new Vector2(40f, 30f);

	ToolTipper shownFor;
	bool shownThisFrame;

	public void RecordInstance()
	{
		instance = this;
	}

	public void ShowTooltip(Vector3 position, ToolTipper tt)
	{
		shownFor = tt;
		shownThisFrame = true;
		string[] prompts = tt.allStrings;
		for (int i = 0; i < promptTexts.Length && i < prompts.Length; i++)
		{
			promptTexts[i].text = prompts[i];
			promptTexts[i].transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(prompts[i]));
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

	/// <summary>
	/// Sizes the box to its widest shown prompt and the number of rows shown.
	/// </summary>
	void FitBox()
	{
		float width = 0f;
		float height = 0f;
		foreach (TMP_Text text in promptTexts)
		{
			if (!text.transform.parent.gameObject.activeSelf)
			{
				continue;
			}
			Vector2 size = text.GetPreferredValues();
			width = Mathf.Max(width, size.x);
			height += size.y;
		}
		box.sizeDelta = new Vector2(width + padding.x, height + padding.y);
	}

	/// <summary>
	/// Shows the open tooltip again from its control, after its prompts have changed.
	/// </summary>
	public static void ForceRefresh_S()
	{
		if (instance != null && !instance.closing && instance.shownFor != null)
		{
			instance.ShowTooltip(instance.shownFor.transform.position, instance.shownFor);
		}
	}

	/// <summary>
	/// Fits the open tooltip's box to its text again (after the text size setting changed).
	/// </summary>
	public static void RefreshTextSize()
	{
		if (instance != null && !instance.closing)
		{
			instance.FitBox();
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
