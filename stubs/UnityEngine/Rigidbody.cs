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

        // a force over one fixed step changes the velocity by force / mass * step
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force * (Time.fixedDeltaTime / mass);
        }

        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }
}
