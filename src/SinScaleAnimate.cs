using UnityEngine;

/// <summary>
/// Pulses its object's scale: offset plus amplitude times a sine wave, times the scale it started with.
/// </summary>
public class SinScaleAnimate : MonoBehaviour
{
	public float offset = 1f;
	public float amplitude = 0.1f;
	public float speed = 4f;

	Vector3 baseScale;
	bool started;
	float time;

	void Update()
	{
		if (!started)
		{
			baseScale = transform.localScale;
			started = true;
		}
		time += Time.unscaledDeltaTime;
		transform.localScale = baseScale * (offset + amplitude * Mathf.Sin(time * speed));
	}
}
