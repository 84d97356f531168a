// Stand-in for Unity's ParticleSystem: Play emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play() { }
    }
}
