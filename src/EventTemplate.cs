using UnityEngine;

/// <summary>
/// A scene's event as written (an arrival, a tutorial, a trail's quest), held by DataLibrary.
/// </summary>
public class EventTemplate : ScriptableObject
{
}
