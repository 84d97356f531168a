// Stand-in for the GameAnalytics SDK: the game names GameAnalyticsSDK in a using line and calls nothing from it.
namespace GameAnalyticsSDK
{
    // A namespace with no type is not written into the assembly; this keeps it there for the using lines.
    static class NamespaceMarker { }
}
