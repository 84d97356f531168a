// Stand-in for the Fabric audio plug-in: the game names Fabric in using lines and calls nothing from it.
namespace Fabric
{
    // A namespace with no type is not written into the assembly; this keeps it there for the using lines.
    static class NamespaceMarker { }
}
