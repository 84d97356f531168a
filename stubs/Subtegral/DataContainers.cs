// Stand-in for the Subtegral dialogue system's data containers: the game names the namespace in a using line
// and uses no class from it.
namespace Subtegral.DialogueSystem.DataContainers
{
    // A namespace with no type is not written into the assembly; this keeps it there for the using lines.
    static class NamespaceMarker { }
}
