// Stand-in for Unity's physics (UnityEngine): forces change a rigidbody's velocity as one physics step of
// Time.deltaTime would. It keeps no spin, so every point of a body moves with it.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration
    }

    public enum PhysicMaterialCombine
    {
        Average,
        Minimum
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    /// <summary>
    /// No step here applies Physics.gravity or moves the body, and each force changes velocity at
    /// once rather than at Unity's next physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;

        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            this.AddForceAtPosition(force, this.transform.position);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            this.AddForceAtPosition(force, position, ForceMode.Force);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            this.velocity += force * (mode == ForceMode.Force ? Time.deltaTime / this.mass : Time.deltaTime);
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return this.velocity;
        }
    }

    public struct Bounds
    {
        public Vector3 center;
    }

    public class Collider : Component
    {
        // The rigidbody on this object or the nearest parent.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = this.transform; t != null; t = t.parent)
                {
                    if (t.gameObject.rigidbody != null)
                    {
                        return t.gameObject.rigidbody;
                    }
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get { return new Bounds { center = this.transform.position }; }
        }
    }

    public class WheelCollider : Collider
    {
        public float steerAngle;
    }

    public class CapsuleCollider : Collider
    {
        public PhysicMaterial material;
    }

    public class PhysicMaterial
    {
        public float dynamicFriction;

        public float staticFriction;

        public float dynamicFriction2;

        public float staticFriction2;

        public Vector3 frictionDirection2;

        public float bounciness;

        public PhysicMaterialCombine frictionCombine;

        public PhysicMaterialCombine bounceCombine;
    }
}
