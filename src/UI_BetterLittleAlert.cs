using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A small passing notice: Go shows a message (with an optional header, in one of the alert colours) after delay,
/// plays a sound, and closes after duration seconds. A new Go on the open alert replaces its message.
/// </summary>
public class UI_BetterLittleAlert : UI_Panel, IRecordInstance
{
	public static UI_BetterLittleAlert instance;

	public TMP_Text message;
	public TMP_Text header;
	public Image background;
	public Color[] colours;
	public GameObject content;

	Coroutine showing;

	public void RecordInstance()
	{
		instance = this;
	}

	public void Go(string msg, float duration = 3f, string headerText = "", int colour = 0, float delay = 0f,
		AudioSequence soundFromLibrary = null, bool playSound = true)
	{
		message.text = msg;
		if (header != null)
		{
			header.text = headerText;
			header.gameObject.SetActive(!string.IsNullOrEmpty(headerText));
		}
		if (background != null && colours.Length > 0)
		{
			background.color = colours[Mathf.Clamp(colour, 0, colours.Length - 1)];
		}
		if (showing != null)
		{
			StopCoroutine(showing);
		}
		showing = StartCoroutine(Show(duration, delay, playSound ? (soundFromLibrary ?? AudioLibrary.Get().genericAlert) : null));
	}

	IEnumerator Show(float duration, float delay, AudioSequence sound)
	{
		if (delay > 0f)
		{
			if (content != null)
			{
				content.SetActive(false);
			}
			yield return new WaitForSecondsRealtime(delay);
		}
		if (content != null)
		{
			content.SetActive(true);
		}
		if (sound != null)
		{
			ServiceSingleton<AudioManager>.I().PlaySequence(sound);
		}
		yield return new WaitForSecondsRealtime(duration);
		showing = null;
		BeginClose();
	}
}
