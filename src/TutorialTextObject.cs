using System;
using UnityEngine;

/// <summary>
/// A tutorial hint, shown in the UI_TutorializedText box; one hint shows at a time (TutorialTextLibrary.current).
/// </summary>
[Serializable]
public class TutorialTextObject
{
	public TextObject text;

	/// <summary>
	/// Shows this hint unless it is already showing; a different hint that is showing is ended first.
	/// </summary>
	public void ShowIfNotShowing()
	{
		if (TutorialTextLibrary.current == this && UI_TutorializedText.instance != null && !UI_TutorializedText.instance.closing)
		{
			return;
		}
		if (TutorialTextLibrary.current != null && TutorialTextLibrary.current != this)
		{
			TutorialTextLibrary.current.End();
		}
		TutorialTextLibrary.current = this;
		ManagerSingleton<UIManager>.I().GetPanel<UI_TutorializedText>(null, 1).Show(text.ToString());
	}

	/// <summary>
	/// Closes the hint box if this hint is the one showing.
	/// </summary>
	public void End()
	{
		if (TutorialTextLibrary.current != this)
		{
			return;
		}
		if (UI_TutorializedText.instance != null && !UI_TutorializedText.instance.closing)
		{
			UI_TutorializedText.instance.BeginClose();
		}
	}
}
