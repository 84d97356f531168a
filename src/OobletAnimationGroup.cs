using System;
using UnityEngine;

/// <summary>
/// One animation (an idle, a dance, eating) with a clip for each rig, indexed by OobletSpeciesData.RigType.
/// </summary>
[Serializable]
public class OobletAnimationGroup
{
	public string name;
	public AnimationClip[] clipsPerRig = new AnimationClip[0];

	public AnimationClip ClipFor(OobletSpeciesData.RigType rig)
	{
		int i = (int)rig;
		return clipsPerRig != null && i < clipsPerRig.Length ? clipsPerRig[i] : null;
	}
}
