/*
 * Empty component; it only imports analytics and plugin namespaces.
 */
using UnityEngine;
using Analytics;
using RGPlugins.RateMe;
using RGPlugins.AdMediation;
using RGPlugins.Utilities.IDFA;
using RGPlugins.AnalyticsPlugins;

public class TestScript : MonoBehaviour
{
}
