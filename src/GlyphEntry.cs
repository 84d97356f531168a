using System;
using Rewired;
using UnityEngine;

/// <summary>
/// One button-prompt glyph of a controller: the action it is bound to (with the axis direction, Full for a button),
/// the name of the element (key or button) and its sprite.
/// </summary>
[Serializable]
public class GlyphEntry
{
	public string actionName;
	public AxisRange axisRange;
	public string elementName;
	public Sprite sprite;
}
