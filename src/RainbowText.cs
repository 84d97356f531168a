using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

/// <summary>
/// Writes a text's letters in turn in the colours given.
/// </summary>
public static class RainbowText
{
	static readonly Regex tags = new Regex("<[^>]*>");

	public static void RenderRainbowText(Color[] colours, TMP_Text text)
	{
		text.text = Colour(tags.Replace(text.text, ""), colours, false);
	}

	/// <summary>
	/// plain with each letter in the next colour; with skipSpaces a space does not use up a colour.
	/// </summary>
	internal static string Colour(string plain, Color[] colours, bool skipSpaces)
	{
		if (colours == null || colours.Length == 0)
		{
			return plain;
		}
		StringBuilder sb = new StringBuilder();
		int next = 0;
		foreach (char c in plain)
		{
			if (skipSpaces && char.IsWhiteSpace(c))
			{
				sb.Append(c);
				continue;
			}
			sb.Append("<color=#").Append(ColorUtility.ToHtmlStringRGB(colours[next % colours.Length])).Append('>');
			sb.Append(c).Append("</color>");
			next++;
		}
		return sb.ToString();
	}
}
