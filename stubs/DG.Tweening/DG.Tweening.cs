// Stand-in for the DOTween plug-in: the game names DG.Tweening in using lines and calls nothing from it.
namespace DG.Tweening
{
    // A namespace with no type is not written into the assembly; this keeps it there for the using lines.
    static class NamespaceMarker { }
}
