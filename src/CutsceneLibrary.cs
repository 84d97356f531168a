using UnityEngine;

/// <summary>
/// The game's cutscenes, held by DataLibrary.cutsceneLibrary. The code reaches each cutscene it plays through the
/// library that names it (UnlockLibrary, an EventTemplate), so nothing is read from this one yet.
/// </summary>
public class CutsceneLibrary : ScriptableObject
{
}
