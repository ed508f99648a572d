// Stand-in for UnityEngine's Collider, BoxCollider, CapsuleCollider, CharacterController, Collision, CollisionFlags and Bounds (engine not available here): world-space boxes that Physics steps with.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        // World-space axis-aligned box around the collider.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                Quaternion q = transform.rotation;
                Vector3 ax = q * new Vector3(e.x, 0f, 0f), ay = q * new Vector3(0f, e.y, 0f), az = q * new Vector3(0f, 0f, e.z);
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                b.extents = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
                return b;
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float height = 2f;
        public float radius = 0.5f;

        // upright capsule: the box around it (height at least the diameter)
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                b.extents = new Vector3(Mathf.Abs(radius * s.x), Mathf.Abs(Mathf.Max(height * 0.5f, radius) * s.y), Mathf.Abs(radius * s.z));
                return b;
            }
        }
    }

    /// <summary>
    /// Only None exists here, unlike Unity, which also has Sides, Above and Below.
    /// </summary>
    public enum CollisionFlags { None }

    public class CharacterController : Collider
    {
        /// <summary>
        /// isGrounded is settable here and Move never changes it, unlike Unity, where it is
        /// read-only and set by the last Move's contact below.
        /// </summary>
        public bool isGrounded { get; set; }

        // No collision here: the whole motion is applied.
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public class Collision
    {
        public Collider collider;
    }
}
