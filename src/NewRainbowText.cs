using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

/// <summary>
/// Writes a text's letters in turn in the colours given, spaces taking no colour, so that every word starts where
/// the last one left off.
/// </summary>
public static class NewRainbowText
{
	static readonly Regex tags = new Regex("<[^>]*>");

	public static void RenderRainbowText(Color[] colours, TMP_Text text)
	{
		text.text = RainbowText.Colour(tags.Replace(text.text, ""), colours, true);
	}
}
