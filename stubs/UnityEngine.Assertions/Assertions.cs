// Stand-in for Unity's UnityEngine.Assertions.Must: named in a using line only; nothing of it is used. A namespace
// exists for another assembly only through a type in it, hence the empty internal marker.
namespace UnityEngine.Assertions.Must
{
    static class NamespaceMarker { }
}
