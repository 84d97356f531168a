// Stand-in for the Steamworks wrapper: the game names Steamworks in using lines and calls nothing from it.
namespace Steamworks
{
    // A namespace with no type is not written into the assembly; this keeps it there for the using lines.
    static class NamespaceMarker { }
}
