// Stand-in for Unity's AudioSource and AudioClip: a source holds its settings and plays nothing; a placeholder
// clip has no length.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public float length { get { return 0f; } }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public float spatialBlend;

        public void Play() { }
        public void Stop() { }
    }
}
