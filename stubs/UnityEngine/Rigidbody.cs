// Stand-in for UnityEngine's Rigidbody (engine not available here): holds its values; forces change the velocity, Physics moves it each fixed step.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        // The velocity change of one fixed step, as Unity applies each ForceMode.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float f = mode == ForceMode.Force ? Time.fixedDeltaTime / mass : mode == ForceMode.Acceleration ? Time.fixedDeltaTime : mode == ForceMode.Impulse ? 1f / mass : 1f;
            velocity += force * f;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
    }
}
