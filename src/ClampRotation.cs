using UnityEngine;

public class ClampRotation : MonoBehaviour
{

    public Quaternion desiredRot;

    /// <summary>
    /// Reset captures the current local rotation as the rest pose when the component is added or
    /// reset in the editor.
    /// </summary>
    void Reset()
    {
        desiredRot = transform.localRotation;
    }

    void LateUpdate()
    {
        Quaternion current = transform.localRotation;


        var angleAllowed = DataLibrary.Get().testMaxAngleFeet;
        float angle = Quaternion.Angle(current, desiredRot);

        if (angle > angleAllowed)
        {
            // With 60 degrees of drift and 30 allowed, t is 0.5, which lerps halfway from
            // desiredRot toward the current rotation.
            var t = angleAllowed / angle;

            transform.localRotation = Quaternion.Lerp(desiredRot, current, t);
        }
    }

}
