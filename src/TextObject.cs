using System;
using System.Text;
using UnityEngine;

/// <summary>
/// A piece of the game's text: its English text and its localisation key "Group/id". ToString gives the text in the
/// current language from the LocalizedGroup of that name when localisation is on, and the English text otherwise.
/// </summary>
[Serializable]
public class TextObject
{
	public string key;
	public string text;

	public TextObject()
	{
	}

	public TextObject(string key, string text)
	{
		this.key = key;
		this.text = text;
	}

	/// <summary>
	/// key is "Group/id"; the note is for the translators only.
	/// </summary>
	public static TextObject Create(string key, string text, string translatorNote = "")
	{
		return new TextObject(key, text);
	}

	/// <summary>
	/// A text whose id is made from the text itself (GeneratedAddress), cut to maxIdLength (-1: not cut), after
	/// idPrefix; in the group sheet.
	/// </summary>
	public static TextObject QuickObj(string text, string sheet, int maxIdLength = 20, string idPrefix = "")
	{
		return new TextObject(sheet + "/" + idPrefix + Cut(GeneratedAddress(text), maxIdLength), text);
	}

	/// <summary>
	/// An id made from a text: its letters and digits.
	/// </summary>
	public static string GeneratedAddress(string text)
	{
		StringBuilder id = new StringBuilder();
		foreach (char c in text)
		{
			if (char.IsLetterOrDigit(c))
			{
				id.Append(c);
			}
		}
		return id.ToString();
	}

	/// <summary>
	/// The older form of the id: the text as it is, cut to maxIdLength.
	/// </summary>
	public static TextObject QuickObj_Legacy(string text, string sheet, int maxIdLength = 20)
	{
		return new TextObject(sheet + "/" + Cut(text, maxIdLength), text);
	}

	public static string Quick(string text, string sheet = "UI_Misc")
	{
		return QuickObj(text, sheet).ToString();
	}

	static string Cut(string s, int maxLength)
	{
		return maxLength >= 0 && s.Length > maxLength ? s.Substring(0, maxLength) : s;
	}

	public override string ToString()
	{
		if (!LocalizedLibrary.localizationTurnedOn || string.IsNullOrEmpty(key))
		{
			return text;
		}
		LocalizedGroup.LocalizedElement element = LocalizedGroup.LocalizedElement.Get_FullPath(key);
		if (element == null)
		{
			return text;
		}
		string localized = element.GetLang(LocalizedLibrary.getLang);
		// GetLang marks a language with no text this way; the English text stands in for it.
		return localized == "lang missing" ? text : localized;
	}

	/// <summary>
	/// The text with {0}, {1}, ... filled in. A call with no arguments binds here too, and gives the text as it is.
	/// </summary>
	public string ToString(params object[] args)
	{
		string text = ((object)this).ToString();
		return args.Length == 0 ? text : string.Format(text, args);
	}
}
