/*
 * Stand-ins for two plug-in namespaces that src imports with `using` but takes no type from:
 * the GUIAnimator UI animation package and the Google Mobile Ads API. A namespace reaches another
 * assembly only through a type declared in it, so each holds one empty internal marker class.
 */
namespace GUIAnimator
{
    internal static class NamespaceMarker
    {
    }
}

namespace GoogleMobileAds.Api
{
    internal static class NamespaceMarker
    {
    }
}
