using System;
using Rewired;
using UnityEngine;

/// <summary>
/// The button-prompt glyphs, a table per controller ("Keyboard", "Joystick", or a named pad such as "Switch"), and
/// the sprites shown when a glyph is missing. Reached through DataLibrary.
/// </summary>
public class InputSpritesLibrary : ScriptableObject
{
	[Serializable]
	public class ControllerGlyphs
	{
		public string controllerName;
		public GlyphEntry[] entries;
	}

	public ControllerGlyphs[] controllers;
	public Sprite missingSprite;
	public Sprite errorSprite;
	public Sprite leftClickSprite;
	public Sprite rightClickSprite;
	public Sprite[] emptyKeySprites;

	public static InputSpritesLibrary Get()
	{
		return DataLibrary.Get().inputSpritesLibrary;
	}

	GlyphEntry[] Table(string controllerName)
	{
		foreach (ControllerGlyphs table in controllers)
		{
			if (table.controllerName == controllerName)
			{
				return table.entries;
			}
		}
		return new GlyphEntry[0];
	}

	public static Sprite GetErrorSprite()
	{
		return Get().errorSprite;
	}

	public static Sprite GetClickSprite(bool leftClick)
	{
		return leftClick ? Get().leftClickSprite : Get().rightClickSprite;
	}

	/// <summary>
	/// The controller's glyph for the action in that direction (a Full entry serves both directions); with none, an
	/// entry named after the action with the missing sprite.
	/// </summary>
	public static GlyphEntry GetActionGlyphEntry(Controller controller, InputAction action, AxisRange axisRange)
	{
		foreach (GlyphEntry entry in Get().Table(controller.type.ToString()))
		{
			if (entry.actionName == action.name && (entry.axisRange == axisRange || entry.axisRange == AxisRange.Full))
			{
				return entry;
			}
		}
		GlyphEntry missing = new GlyphEntry();
		missing.actionName = action.name;
		missing.axisRange = axisRange;
		missing.elementName = action.name;
		missing.sprite = Get().missingSprite;
		return missing;
	}

	public static Sprite GetGlyph(Controller controller, InputAction action, AxisRange axisRange)
	{
		Sprite sprite = GetActionGlyphEntry(controller, action, axisRange).sprite;
		return sprite != null ? sprite : Get().missingSprite;
	}

	/// <summary>
	/// The sprite of the element so named on the named controller, or the missing sprite.
	/// </summary>
	public static Sprite GetSpriteDirect(string controllerName, string elementName)
	{
		foreach (GlyphEntry entry in Get().Table(controllerName))
		{
			if (entry.elementName == elementName && entry.sprite != null)
			{
				return entry.sprite;
			}
		}
		return Get().missingSprite;
	}
}
