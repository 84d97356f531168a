using UnityEngine;

/// <summary>
/// What a CinematicEvent plays: the name of its routine and the camera settings, timings and curves the routine
/// reads by index.
/// </summary>
public class CinematicEventTemplate : ScriptableObject
{
	public string routineName;
	public CameraSetting[] cameraSettings = new CameraSetting[0];
	public float[] values = new float[0];
	public AnimationCurve[] curves = new AnimationCurve[0];
}
