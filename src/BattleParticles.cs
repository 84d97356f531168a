using UnityEngine;

/// <summary>
/// The particles of a battle (sparkles of the moves, confetti of a win).
/// </summary>
public class BattleParticles : MonoBehaviour
{
	public static class ParticleHelper
	{
		/// <summary>
		/// When set, battles play fewer particles (a debug switch for slow machines).
		/// </summary>
		public static bool particles_optimiz;
	}

	public ParticleSystem[] full;
	public ParticleSystem[] optimized;

	public void Play()
	{
		ParticleSystem[] set = ParticleHelper.particles_optimiz ? optimized : full;
		if (set == null)
			return;
		for (int i = 0; i < set.Length; i++)
		{
			if (set[i] != null)
				set[i].Play();
		}
	}
}
