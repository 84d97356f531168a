using TMPro;
using UnityEngine;

/// <summary>
/// A text in a box that fits it: setting the text resizes the container to the text's preferred size plus padding,
/// in width, or in height when vertical.
/// </summary>
public class ContainedText : MonoBehaviour
{
	public TMP_Text textComponent;
	public RectTransform container;
	public bool vertical;
	public Vector2 padding = new Vector2(40f, 20f);

	public string text
	{
		get { return Text().text; }
		set { SetText(value); }
	}

	TMP_Text Text()
	{
		if (textComponent == null)
		{
			textComponent = GetComponentInChildren<TMP_Text>(true);
		}
		return textComponent;
	}

	public void SetText(string s)
	{
		Text().text = s;
		if (container == null)
		{
			container = transform as RectTransform;
		}
		if (container == null)
		{
			return;
		}
		Vector2 size = container.sizeDelta;
		if (vertical)
		{
			size.y = textComponent.GetPreferredValues().y + padding.y;
		}
		else
		{
			size.x = textComponent.GetPreferredValues().x + padding.x;
		}
		container.sizeDelta = size;
	}
}
