// Stand-in for UnityEngine's ParticleSystem (engine not available here): no particles; it plays for its duration unless it loops.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool bPlaying;
        float fStart;

        public float duration = 5f;
        public bool loop = true;
        public Color startColor = Color.white;

        public bool isPlaying { get { return bPlaying && (loop || Time.time - fStart < duration); } }
        public bool isStopped { get { return !isPlaying; } }

        public void Play() { bPlaying = true; fStart = Time.time; }
    }
}
