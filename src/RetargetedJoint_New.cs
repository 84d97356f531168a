using UnityEngine;

/// <summary>
/// A joint of an ooblet's rig that copies the pose of its joint in the shared reference rig, so that one set of
/// animations moves every species of a rig type.
/// </summary>
public class RetargetedJoint_New : MonoBehaviour
{
	public new RetargetTag tag;
	public Transform referenceJoint;

	void LateUpdate()
	{
		ManualUpdate();
	}

	/// <summary>
	/// Takes the reference joint's pose now (after code has set it by hand).
	/// </summary>
	public void ManualUpdate()
	{
		if (referenceJoint == null)
			return;
		transform.localPosition = referenceJoint.localPosition;
		transform.localRotation = referenceJoint.localRotation;
	}
}
