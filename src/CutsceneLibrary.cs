using UnityEngine;

/// <summary>
/// The game's cutscenes, held by DataLibrary.cutsceneLibrary. Each cutscene that plays is reached through the
/// library that names it (UnlockLibrary, an EventTemplate).
/// </summary>
public class CutsceneLibrary : ScriptableObject
{
}
