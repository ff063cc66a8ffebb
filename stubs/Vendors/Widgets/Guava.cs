// Stand-in for Guava's Xamarin binding (Google.Common.Cache): the app imports the namespace and uses none of
// its types, so the stand-in only makes the namespace exist.
namespace Google.Common.Cache
{
    internal static class NamespaceMarker
    {
    }
}
