// Stand-in for the TinyJson reader/writer: the game names TinyJson in a using line and calls nothing from it.
namespace TinyJson
{
    // A namespace with no type is not written into the assembly; this keeps it there for the using lines.
    static class NamespaceMarker { }
}
