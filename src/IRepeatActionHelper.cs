/// <summary>
/// An interactable used by tapping the button a number of times (snapping a branch, smashing a rock): it keeps
/// the count of taps, the time of the last, and a smoothed count for meters.
/// </summary>
public interface IRepeatActionHelper
{
	int timesTapped { get; set; }
	int tapRequirement { get; set; }
	float lastTap { get; set; }
	float timesTapped_lerp { get; set; }
}
