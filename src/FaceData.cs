using UnityEngine;

/// <summary>
/// A face held for a moment: the eyes, mouth and brow a face animator shows (a species' happy face, say).
/// </summary>
[CreateAssetMenu(fileName = "FaceData", menuName = "Scriptable/New Face Data")]
public class FaceData : ScriptableObject
{
	public enum EyeType
	{
		open,
		closed,
		happy
	}

	public enum MouthType
	{
		closed,
		smile,
		open
	}

	public int brow;
	public EyeType eye;
	public MouthType mouth;
}
