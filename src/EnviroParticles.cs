using System;
using UnityEngine;

/// <summary>
/// The particles in the air during a part of the day (a DayChunk's): the kinds that appear and how much of each.
/// </summary>
public class EnviroParticles : ScriptableObject
{
	public EnviroParticles_Val[] particles = new EnviroParticles_Val[0];

	[NonSerialized]
	EnviroParticles_Val[] full;

	/// <summary>
	/// One entry per EnviroParticles_Tag, indexed by the tag's value: the amount given here, 0 for a kind not
	/// listed. Built once and shared; callers must not change it.
	/// </summary>
	public EnviroParticles_Val[] FullParticles()
	{
		if (full != null)
			return full;
		full = new EnviroParticles_Val[Enum.GetNames(typeof(EnviroParticles_Tag)).Length];
		for (int i = 0; i < full.Length; i++)
		{
			full[i] = new EnviroParticles_Val();
			full[i].tag = (EnviroParticles_Tag)i;
		}
		for (int i = 0; i < particles.Length; i++)
		{
			if (particles[i] != null)
				full[(int)particles[i].tag].amount = particles[i].amount;
		}
		return full;
	}
}
