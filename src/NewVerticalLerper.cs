using UnityEngine;

/// <summary>
/// Smooths its object's height: where its parent moves up or down in steps (stairs, ledges), the object follows in
/// world height at lerpSpeed instead of jumping.
/// </summary>
public class NewVerticalLerper : MonoBehaviour
{
	public float lerpSpeed = 10f;

	float baseLocalY;
	float smoothedY;
	bool started;

	void LateUpdate()
	{
		Transform parent = transform.parent;
		if (parent == null)
		{
			return;
		}
		if (!started)
		{
			baseLocalY = transform.localPosition.y;
			smoothedY = transform.position.y;
			started = true;
		}
		float targetY = parent.position.y + baseLocalY;
		smoothedY = Mathf.Lerp(smoothedY, targetY, Mathf.Clamp01(Time.deltaTime * lerpSpeed));
		Vector3 p = transform.position;
		transform.position = new Vector3(p.x, smoothedY, p.z);
	}
}
