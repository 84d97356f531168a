using UnityEngine;

/// <summary>
/// A floppy bone (a spine, an ear): it leans back against the way it is carried and springs upright again when the
/// movement stops.
/// </summary>
public class FloppySpine : MonoBehaviour
{
	/// <summary>
	/// Degrees of lean for each unit of speed.
	/// </summary>
	public float floppiness = 4f;
	public float maxAngle = 20f;
	/// <summary>
	/// How fast the lean follows the movement (share per second).
	/// </summary>
	public float springiness = 8f;

	Quaternion restRotation;
	Vector3 lastPosition;
	Vector3 lean;

	void Start()
	{
		restRotation = transform.localRotation;
		lastPosition = transform.position;
	}

	void LateUpdate()
	{
		float dt = Time.deltaTime;
		if (dt <= 0f)
			return;
		Vector3 velocity = (transform.position - lastPosition) / dt;
		lastPosition = transform.position;
		if (transform.parent != null)
			velocity = transform.parent.InverseTransformDirection(velocity);
		// Moving forward (z) tips the bone back round x; moving sideways (x) tips it round z.
		Vector3 wanted = new Vector3(-velocity.z, 0f, velocity.x) * floppiness;
		wanted = Vector3.ClampMagnitude(wanted, maxAngle);
		lean = Vector3.Lerp(lean, wanted, Mathf.Clamp01(springiness * dt));
		transform.localRotation = restRotation * Quaternion.Euler(lean);
	}
}
