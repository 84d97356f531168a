using UnityEngine;

/// <summary>
/// The particles of a battle; ParticleHelper holds the switch that thins them out.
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
