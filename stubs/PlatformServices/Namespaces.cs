// Stand-in for the platform-services layer's namespaces: the layer stands under two names; its types live
// in SoldeNix.PlatformServices (ServiceManager in the global namespace), the others are named by `using`
// lines only. A namespace with no type would not be seen from the game's assembly, hence the marker types.
namespace SoldeNix
{
    internal static class NamespaceMarker { }
}
namespace LaundryBear
{
    internal static class NamespaceMarker { }
}
namespace LaundryBear.PlatformServices
{
    internal static class NamespaceMarker { }
}
namespace LaundryBear.Platform
{
    internal static class NamespaceMarker { }
}
namespace LaundryBear.Store
{
    internal static class NamespaceMarker { }
}
namespace LaundryBear.FileManagement
{
    internal static class NamespaceMarker { }
}
namespace LaundryBear.FairGates
{
    internal static class NamespaceMarker { }
}
namespace LaundryBear.Jobs
{
    internal static class NamespaceMarker { }
}
namespace LaundryBear.Utilities
{
    internal static class NamespaceMarker { }
}
