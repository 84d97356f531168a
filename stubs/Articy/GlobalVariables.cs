// Stand-in for the articy importer's generated global variables: the game names this namespace in using lines
// and reads no variable from it.
namespace Articy.OobletsAOWT.GlobalVariables
{
    // A namespace with no type is not written into the assembly; this keeps it there for the using lines.
    static class NamespaceMarker { }
}
