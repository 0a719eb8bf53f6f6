// Stands in for Unity's physics: a Rigidbody integrates the forces and torques it is given into velocity and
// pose each fixed step (mass, drag, gravity, a diagonal inertia tensor); there are no collisions, so
// Physics.Raycast hits nothing and collision messages (Collision, ContactPoint) come only from the host.
namespace UnityEngine
{
    public enum RigidbodyInterpolation { Interpolate }
    public enum CollisionDetectionMode { ContinuousSpeculative }
    public enum QueryTriggerInteraction { UseGlobal, Ignore }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The angular speed cap is a constant in this stub, while Unity lets it be changed through
        /// the settable maxAngularVelocity property.
        /// </summary>
        const float maxAngularVelocity = 7f;
        Vector3 force, torque, inertia;
        bool inertiaSet;
        float bodyMass = 1f;

        public Vector3 velocity, angularVelocity, centerOfMass;
        public float drag, angularDrag = 0.05f;
        public bool isKinematic, useGravity = true;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;

        public float mass { get { return bodyMass; } set { bodyMass = Mathf.Max(value, 1e-7f); } }

        // Diagonal, in the body's frame; until set it follows the mass.
        public Vector3 inertiaTensor
        {
            get { return inertiaSet ? inertia : bodyMass * Vector3.one; }
            set { inertia = value; inertiaSet = true; }
        }

        public Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// The rotation is set on the transform immediately, whereas Unity applies MoveRotation at
        /// the next physics step.
        /// </summary>
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        public Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);
        }

        public void AddForce(Vector3 f) { force += f; }
        public void AddRelativeForce(Vector3 f) { force += transform.TransformDirection(f); }
        public void AddTorque(Vector3 t) { torque += t; }
        public void AddRelativeTorque(Vector3 t) { torque += transform.TransformDirection(t); }
        public void AddForceAtPosition(Vector3 f, Vector3 position) { force += f; torque += Vector3.Cross(position - worldCenterOfMass, f); }

        protected internal override void EngineFixedUpdate()
        {
            Vector3 f = force, t = torque;
            force = torque = Vector3.zero;
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            Transform tr = transform;
            Quaternion rot = tr.rotation;
            Vector3 com = worldCenterOfMass;
            velocity += (f / bodyMass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            Vector3 local = Quaternion.Inverse(rot) * t, i = inertiaTensor;
            angularVelocity += rot * new Vector3(local.x / i.x, local.y / i.y, local.z / i.z) * dt;
            angularVelocity = Vector3.ClampMagnitude(angularVelocity * Mathf.Clamp01(1f - angularDrag * dt), maxAngularVelocity);
            float w = angularVelocity.magnitude;
            if (w > 0f) rot = Quaternion.Normalize(Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * rot);
            tr.rotation = rot;
            tr.position = com + velocity * dt - rot * centerOfMass;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// isGrounded reports only what the host writes into grounded, whereas Unity works it out
        /// from the wheel's suspension contact.
        /// </summary>
        internal bool grounded;
        public bool isGrounded { get { return grounded; } }
    }

    public class Joint : Component
    {
    }

    public class HingeJoint : Joint
    {
    }

    public struct ContactPoint
    {
        // host side
        public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
        {
            this.point = point; this.normal = normal; this.thisCollider = thisCollider; this.otherCollider = otherCollider;
        }

        public Vector3 point { get; }
        public Vector3 normal { get; }
        public Collider thisCollider { get; }
        public Collider otherCollider { get; }
    }

    public class Collision
    {
        // host side
        public Collision(GameObject other, Vector3 relativeVelocity, params ContactPoint[] contacts)
        {
            gameObject = other; this.relativeVelocity = relativeVelocity; this.contacts = contacts;
        }

        public GameObject gameObject { get; }
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // No colliders exist here, so nothing is ever hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = -5, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }
}
