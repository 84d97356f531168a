using System;

/// <summary>
/// How much of one kind of particle is in the air: 0 none, 1 the full amount.
/// </summary>
[Serializable]
public class EnviroParticles_Val
{
	public EnviroParticles_Tag tag;
	public float amount;
}
