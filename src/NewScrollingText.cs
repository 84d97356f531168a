using TMPro;
using UnityEngine;

/// <summary>
/// Writes a text out letter by letter on its TMP_Text (charactersPerSecond), in real time or, for realtime false,
/// in game time.
/// </summary>
public class NewScrollingText : MonoBehaviour
{
	public float charactersPerSecond = 60f;

	string fullText = "";
	float written;
	bool writing;
	bool realtime = true;
	TMP_Text tmp;

	TMP_Text Text()
	{
		if (tmp == null)
		{
			tmp = GetComponent<TMP_Text>();
		}
		return tmp;
	}

	public void BeginWrite(string text, bool realtime = true)
	{
		fullText = text ?? "";
		this.realtime = realtime;
		written = 0f;
		writing = fullText.Length > 0;
		Text().text = "";
	}

	/// <summary>
	/// Shows the whole text at once, as written.
	/// </summary>
	public void WriteFinished(string text)
	{
		fullText = text ?? "";
		End();
	}

	public bool IsComplete()
	{
		return !writing;
	}

	/// <summary>
	/// Finishes the writing at once.
	/// </summary>
	public void End()
	{
		writing = false;
		written = fullText.Length;
		Text().text = fullText;
	}

	/// <summary>
	/// The size the text would take: this object's width and the whole text's height at that width.
	/// </summary>
	public Vector2 CalculateHeight(string text)
	{
		TMP_Text t = Text();
		string shown = t.text;
		t.text = text;
		float height = t.GetPreferredValues().y;
		t.text = shown;
		RectTransform rt = transform as RectTransform;
		return new Vector2(rt != null ? rt.sizeDelta.x : 0f, height);
	}

	void Update()
	{
		if (!writing)
		{
			return;
		}
		written += charactersPerSecond * (realtime ? Time.unscaledDeltaTime : Time.deltaTime);
		if (written >= fullText.Length)
		{
			End();
			return;
		}
		Text().text = fullText.Substring(0, (int)written);
	}
}
