// Stand-in for the RGPlugins namespaces the game only names in using directives (rate-me, IDFA, analytics plug-ins).
namespace RGPlugins.RateMe
{
}

namespace RGPlugins.Utilities.IDFA
{
}

namespace RGPlugins.AnalyticsPlugins
{
}
