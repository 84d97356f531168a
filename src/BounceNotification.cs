using UnityEngine;

/// <summary>
/// Makes a notification hop up and down while enabled; disabling puts it back in place.
/// </summary>
public class BounceNotification : MonoBehaviour
{
	public float height = 10f;
	public float speed = 6f;

	Vector3 basePosition;
	float time;

	void OnEnable()
	{
		basePosition = transform.localPosition;
		time = 0f;
	}

	void OnDisable()
	{
		transform.localPosition = basePosition;
	}

	void Update()
	{
		time += Time.unscaledDeltaTime;
		transform.localPosition = basePosition + Vector3.up * (Mathf.Abs(Mathf.Sin(time * speed)) * height);
	}
}
