// Stand-in for Unity's physics: Rigidbody, Collider, Collision, RaycastHit, PhysicMaterial, LayerMask, ForceMode and
// Physics. Nothing is simulated: a body holds its velocity (forces change it by their mode, nothing moves it) and
// Physics.Raycast hits nothing.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        Vector3 m_AngularVelocity;

        public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }
        public void AddTorque(Vector3 torque, ForceMode mode) { m_AngularVelocity += Change(torque, mode); }

        /// <summary>The change of velocity that a force of this mode gives a body of unit mass over one physics step.</summary>
        static Vector3 Change(Vector3 f, ForceMode mode)
        {
            return mode == ForceMode.Force || mode == ForceMode.Acceleration ? f * EngineLoop.FixedDeltaTime : f;
        }
    }

    public class Collider : Component { }

    public class Collision { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public sealed class PhysicMaterial : Object
    {
        PhysicMaterial() { }
    }

    [Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            return false;
        }
    }
}
