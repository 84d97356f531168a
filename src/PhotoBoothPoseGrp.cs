/*
 * Pose data for the booth: the human clip and face settings.
 */
using UnityEngine;

public class PhotoBoothPoseGrp : MonoBehaviour
{
    public AnimationClip humanClip;

    public int brow;

    public FaceData.MouthType mouth;

    public FaceData.EyeType eye;
}
