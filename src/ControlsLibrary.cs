using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

/// <summary>
/// The look of the controls in texts (DataLibrary.controlsLibrary).
/// </summary>
public class ControlsLibrary : ScriptableObject
{
	static readonly Regex buttonMark = new Regex(@"\[([^\[\]<>]+)\]");

	/// <summary>
	/// Turns the button names that DialogueHelper.CtrlModeSpecificReplacements wrote into the text ("[Space]") into
	/// the inline glyphs of those buttons (sprite tags named after them).
	/// </summary>
	public static void SpawnControlsSpriteText(TMP_Text text)
	{
		text.text = buttonMark.Replace(text.text, m => "<sprite name=\"" + m.Groups[1].Value + "\">");
	}
}
