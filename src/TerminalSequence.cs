using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// A terminal's screen typing out its text as it comes on: its entries line by line, then its other entries when
/// includeOtherEntries is set, and then sequenceDone.
/// </summary>
public class TerminalSequence : MonoBehaviour
{
	public delegate void DoThis();
	public event DoThis sequenceDone;

	public TMP_Text text;
	public TextObject[] entries = new TextObject[0];
	public TextObject[] otherEntries = new TextObject[0];
	public bool includeOtherEntries;
	public float secondsPerCharacter = 0.03f;
	public float pauseAfterEntry = 0.6f;

	void OnEnable()
	{
		if (text == null)
			text = GetComponentInChildren<TMP_Text>();
		text.text = "";
		StartCoroutine(Run());
	}

	IEnumerator Run()
	{
		// A frame first, so that whoever switched the screen on can say what it shows and who hears the end.
		yield return null;
		yield return Type(entries);
		if (includeOtherEntries)
			yield return Type(otherEntries);
		if (sequenceDone != null)
			sequenceDone();
	}

	IEnumerator Type(TextObject[] lines)
	{
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].ToString();
			for (int c = 0; c < line.Length; c++)
			{
				text.text += line[c];
				yield return new WaitForSecondsRealtime(secondsPerCharacter);
			}
			text.text += "\n";
			yield return new WaitForSecondsRealtime(pauseAfterEntry);
		}
	}
}
