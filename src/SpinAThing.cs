using UnityEngine;

/// <summary>
/// Turns its object about axis at speed degrees a second (game time with useScaledTime, else real time).
/// </summary>
public class SpinAThing : MonoBehaviour
{
	public float speed = 90f;
	public bool useScaledTime;
	public Vector3 axis = Vector3.up;

	void Update()
	{
		float dt = useScaledTime ? Time.deltaTime : Time.unscaledDeltaTime;
		transform.localRotation = transform.localRotation * Quaternion.AngleAxis(speed * dt, axis);
	}
}
