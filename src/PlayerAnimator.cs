using UnityEngine;

/// <summary>
/// Which animation the player's character plays: a clip played once (PlayClip) over its idle, which code can
/// replace for a while (OverrideIdleAnimation; null restores the normal one).
/// </summary>
public class PlayerAnimator : MonoBehaviour
{
	/// <summary>
	/// Whether the tired idle may play when the player is up late.
	/// </summary>
	public static bool sleepinessAllowed = true;

	public string defaultIdle = "idle";
	public string sleepyIdle = "idle_sleepy";
	public string idleOverride;
	public string currentClip;
	public float crossFade;
	public float clipStartTime;

	public string CurrentIdle()
	{
		if (!string.IsNullOrEmpty(idleOverride))
			return idleOverride;
		if (sleepinessAllowed && SleeperBed.SleepWindow_LateNight())
			return sleepyIdle;
		return defaultIdle;
	}

	public void PlayClip(string clip, float crossFadeSeconds = 0.1f)
	{
		currentClip = clip;
		crossFade = crossFadeSeconds;
		clipStartTime = Time.time;
	}

	public void OverrideIdleAnimation(string idle)
	{
		idleOverride = idle;
		PlayClip(CurrentIdle());
	}
}
