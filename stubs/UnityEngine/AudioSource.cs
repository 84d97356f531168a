// Stand-in for Unity's AudioSource and AudioClip: a source holds its volume and plays nothing.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public void Play() { }
        public void Stop() { }
    }
}
