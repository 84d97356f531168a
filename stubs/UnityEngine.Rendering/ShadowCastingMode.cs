// Stand-in for Unity's UnityEngine.Rendering: how a renderer casts shadows (held, nothing is drawn).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
