using UnityEngine;

/// <summary>
/// The Oobnet's signal at a terminal: its particles show while no tower sends. The towers' on/off states are
/// kept in WorldManager.towerStates.
/// </summary>
public class OobnetSignal : MonoBehaviour
{
	/// <summary>
	/// The signal towers; indexes the tower states.
	/// </summary>
	public enum Tower
	{
		badgetown,
		mamoonia,
		nullwhere,
		portforward,
		pantsabearHill,
		tippyTop,
	}

	public ParticleSystem[] particles = new ParticleSystem[0];

	public void DisableParticles()
	{
		for (int i = 0; i < particles.Length; i++)
		{
			if (particles[i] != null)
				particles[i].gameObject.SetActive(false);
		}
	}

	public static bool[] GetTowerStates()
	{
		WorldManager wm = ManagerSingleton<WorldManager>.I();
		int count = System.Enum.GetValues(typeof(Tower)).Length;
		if (wm.towerStates == null || wm.towerStates.Length < count)
		{
			bool[] states = new bool[count];
			if (wm.towerStates != null)
				System.Array.Copy(wm.towerStates, states, wm.towerStates.Length);
			wm.towerStates = states;
		}
		return wm.towerStates;
	}

	public static void TurnOn(Tower t)
	{
		GetTowerStates()[(int)t] = true;
	}
}
