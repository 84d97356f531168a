using UnityEngine;

/// <summary>
/// Runs each frame for a repeat action: the smoothed count follows the taps, and taps left unfinished for too
/// long run out.
/// </summary>
public static class RepeatActionLerpHelper
{
	public const float lerpSpeed = 12f;
	public const float tapTimeout = 1.5f;

	public static void Lerp(IRepeatActionHelper rep)
	{
		if (rep.timesTapped > 0 && rep.timesTapped < rep.tapRequirement && Time.time - rep.lastTap > tapTimeout)
			rep.timesTapped = 0;
		rep.timesTapped_lerp = Mathf.Lerp(rep.timesTapped_lerp, rep.timesTapped, Mathf.Clamp01(Time.deltaTime * lerpSpeed));
	}
}
