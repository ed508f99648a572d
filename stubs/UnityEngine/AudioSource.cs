// Stand-in for UnityEngine's AudioSource and AudioClip (engine not available here): no sound; a source plays for its clip's length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        bool bPlaying;
        float fStart, fPausedAt = -1f;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying { get { return bPlaying && clip != null && (loop || Time.realtimeSinceStartup - fStart < clip.length); } }

        // As in Unity, a source without a clip does not play; a paused source resumes where it stopped.
        public void Play()
        {
            bPlaying = clip != null;
            fStart = Time.realtimeSinceStartup - (fPausedAt >= 0f ? fPausedAt : 0f);
            fPausedAt = -1f;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            fPausedAt = Time.realtimeSinceStartup - fStart;
            bPlaying = false;
        }

        public void Stop() { bPlaying = false; fPausedAt = -1f; }
    }
}
