using UnityEngine;

/// <summary>
/// A speech bubble inside a modal panel (the clubhouse pitches): an NPC's line, held by a hook in the panel and
/// kept on screen as asked.
/// </summary>
public class UI_DialogueBubble_WithinModal : UI_Panel, IRecordInstance
{
	public static UI_DialogueBubble_WithinModal instance;

	/// <summary>
	/// Where the bubble points on screen when it has no hook.
	/// </summary>
	public static Vector2 screenP;

	public ContainedText text;
	public RectTransform bubble;
	public Transform customHk;
	public bool keepBubbleOnScreen = true;
	public bool keepBubbleOnScreenVerticalOnly;

	public void RecordInstance()
	{
		instance = this;
	}

	public void Write_NPC(string line, NPCName npc)
	{
		text.SetText(line);
	}

	void LateUpdate()
	{
		if (bubble == null) return;
		Vector2 p = customHk != null ? (Vector2)ManagerSingleton<UIManager>.I().UICam().WorldToScreenPoint(customHk.position) : screenP;
		if (keepBubbleOnScreen || keepBubbleOnScreenVerticalOnly)
		{
			Vector2 size = bubble.sizeDelta;
			if (keepBubbleOnScreen)
				p.x = Mathf.Clamp(p.x, size.x * 0.5f, Screen.width - size.x * 0.5f);
			p.y = Mathf.Clamp(p.y, 0f, Screen.height - size.y);
		}
		bubble.position = p;
	}
}
