using UnityEngine;

/// <summary>
/// A way for the camera to look at its target: how far back and how high it sits, turned round the target by
/// orientationOffsetFromTarget degrees (relative to the target's facing when followRotation is set), the point
/// it looks at, its field of view and how fast it eases there.
/// </summary>
public class CameraSetting : ScriptableObject
{
	public float distance = 10f;
	public float height = 10f;
	public float orientationOffsetFromTarget;
	public bool followRotation;
	public Vector3 lookAtOffset = new Vector3(0f, 1f, 0f);
	public float fieldOfView = 40f;
	public float lerpSpeed = 4f;

	/// <summary>
	/// Where the camera sits from its target.
	/// </summary>
	public Vector3 Offset(Transform target)
	{
		float yaw = orientationOffsetFromTarget + (followRotation ? target.eulerAngles.y : 0f);
		return Quaternion.Euler(0f, yaw, 0f) * new Vector3(0f, height, -distance);
	}
}
