// Stand-in for Unity's UnityEngine.Profiling: named in a using line only; nothing of it is used. A namespace exists
// for another assembly only through a type in it, hence the empty internal marker.
namespace UnityEngine.Profiling
{
    static class NamespaceMarker { }
}
