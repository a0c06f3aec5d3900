// Stand-in for the ads package's namespace (UnityEngine.Advertisements): BoatControls names it, nothing calls ads.
namespace UnityEngine.Advertisements
{
}
