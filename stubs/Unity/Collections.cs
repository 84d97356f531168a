// Stand-in for Unity.Collections.LowLevel.Unsafe: named in a using line only; nothing of it is used. A namespace
// exists for another assembly only through a type in it, hence the empty internal marker.
namespace Unity.Collections.LowLevel.Unsafe
{
    static class NamespaceMarker { }
}
