using System.Text.RegularExpressions;
using Rewired;

/// <summary>
/// Fills the control marks of a text (*ctrl_ActionName*) with the name of the button that does the action in the
/// control scheme in use.
/// </summary>
public static class DialogueHelper
{
	static readonly Regex ctrlMark = new Regex(@"\*ctrl_([A-Za-z0-9_]+)\*");

	public static string CtrlModeSpecificReplacements(string text)
	{
		return ctrlMark.Replace(text, m =>
		{
			string action = m.Groups[1].Value;
			GlyphEntry entry = ManagerSingleton<InputController>.I().GetGlyphEntryForAction(action, AxisRange.Positive, false);
			return "[" + (entry != null && !string.IsNullOrEmpty(entry.elementName) ? entry.elementName : action) + "]";
		});
	}
}
