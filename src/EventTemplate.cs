using UnityEngine;

/// <summary>
/// A scene's event as written (an arrival, a tutorial, a trail's quest); the game names it as a type only.
/// </summary>
public class EventTemplate : ScriptableObject
{
}
