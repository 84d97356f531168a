// Stand-in for Unity's FogMode: how the scene's fog falls off (held in lighting data; nothing is drawn).
namespace UnityEngine
{
    public enum FogMode { Off, Linear, Exponential, ExponentialSquared }
}
