using UnityEngine;

/// <summary>
/// Destroys its object after lifetime seconds.
/// </summary>
public class NewAutoDestroy : MonoBehaviour
{
	public float lifetime = 1f;

	void Start()
	{
		Destroy(gameObject, lifetime);
	}

	/// <summary>
	/// Destroys the particles' object once the time is up, so those in flight finish first.
	/// </summary>
	public static void Particles(ParticleSystem particles, float seconds)
	{
		Destroy(particles.gameObject, seconds);
	}
}
