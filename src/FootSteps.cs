using UnityEngine;

/// <summary>
/// The sound of a character's steps: one step each stepLength it walks on the ground plane, at its feet.
/// </summary>
public class FootSteps : MonoBehaviour
{
	public AudioSequence stepSound;
	public float stepLength = 0.6f;

	Vector3 lastPosition;
	float walked;

	void OnEnable()
	{
		lastPosition = transform.position;
		walked = 0f;
	}

	void Update()
	{
		Vector3 moved = transform.position - lastPosition;
		lastPosition = transform.position;
		moved.y = 0f;
		float distance = moved.magnitude;
		// Further than a step in one frame is a jump to a new place (a teleport), not walking.
		if (distance > stepLength)
		{
			walked = 0f;
			return;
		}
		walked += distance;
		if (walked < stepLength)
			return;
		walked -= stepLength;
		if (stepSound != null)
			ServiceSingleton<AudioManager>.I().PlaySequence3D(stepSound, transform.position);
	}
}
