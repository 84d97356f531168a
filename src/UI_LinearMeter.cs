using UnityEngine;

/// <summary>
/// A bar that shows value out of max by its width (its x scale). SetValues moves it there over time, HardSet at once;
/// with sound on, a rise plays the XP sound.
/// </summary>
public class UI_LinearMeter : MonoBehaviour
{
	/// <summary>
	/// How much of the full bar the meter moves per second (unscaled).
	/// </summary>
	public float speed = 1f;
	public bool sound;

	float shown;
	float target;

	public void SetValues(float value, float max)
	{
		float fraction = Fraction(value, max);
		if (sound && fraction > shown && fraction != target)
		{
			ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().playerXP);
		}
		target = fraction;
	}

	public void HardSet(float value, float max = 1f)
	{
		shown = target = Fraction(value, max);
		Draw();
	}

	static float Fraction(float value, float max)
	{
		return max > 0f ? Mathf.Clamp01(value / max) : 0f;
	}

	void Draw()
	{
		Vector3 scale = transform.localScale;
		scale.x = shown;
		transform.localScale = scale;
	}

	void Update()
	{
		if (shown != target)
		{
			shown = Mathf.MoveTowards(shown, target, speed * Time.unscaledDeltaTime);
			Draw();
		}
	}
}
