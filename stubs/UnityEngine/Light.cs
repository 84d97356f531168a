// Stand-in for Unity's Light: holds its colour and intensity and lights nothing.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }
}
