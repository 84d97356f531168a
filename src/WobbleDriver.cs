using UnityEngine;

/// <summary>
/// The wobbly box behind a message: OverrideDims sizes it, and it sways gently in scale.
/// </summary>
public class WobbleDriver : MonoBehaviour
{
	public float wobbleAmount = 0.01f;
	public float wobbleSpeed = 3f;

	Vector3 baseScale;
	bool started;
	float time;

	public void OverrideDims(Vector2 dims)
	{
		RectTransform rt = transform as RectTransform;
		if (rt != null)
		{
			rt.sizeDelta = dims;
		}
	}

	void Update()
	{
		if (!started)
		{
			baseScale = transform.localScale;
			started = true;
		}
		time += Time.unscaledDeltaTime;
		transform.localScale = new Vector3(baseScale.x * (1f + wobbleAmount * Mathf.Sin(time * wobbleSpeed)),
			baseScale.y * (1f + wobbleAmount * Mathf.Cos(time * wobbleSpeed)), baseScale.z);
	}
}
