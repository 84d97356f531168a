using UnityEngine;

/// <summary>
/// The box that shows the current tutorial hint (TutorialTextObject.ShowIfNotShowing opens it, End closes it).
/// </summary>
public class UI_TutorializedText : UI_Panel, IRecordInstance
{
	public static UI_TutorializedText instance;

	public ContainedText text;

	public void RecordInstance()
	{
		instance = this;
	}

	public void Show(string message)
	{
		text.SetText(message);
	}
}
