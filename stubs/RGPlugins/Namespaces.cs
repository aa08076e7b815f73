// Stand-in for the RGPlugins namespaces the game only names in using directives (rate-me, IDFA, analytics plug-ins).
// A namespace reaches another assembly only through a type in it, so each holds one internal marker.
namespace RGPlugins.RateMe
{
    internal static class NamespaceMarker
    {
    }
}

namespace RGPlugins.Utilities.IDFA
{
    internal static class NamespaceMarker
    {
    }
}

namespace RGPlugins.AnalyticsPlugins
{
    internal static class NamespaceMarker
    {
    }
}
