/// <summary>
/// The kind of lighting a scene has; with the weather it picks the scene's DaySchedule from DataLibrary.dayPresets.
/// Presets store it by number, so new values go at the end.
/// </summary>
public enum LightingSceneTag
{
	defaultOutdoors,
	interior,
}
