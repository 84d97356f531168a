using UnityEngine;

/// <summary>
/// The particles of a battle; the game reads only its helper's switch.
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
}
