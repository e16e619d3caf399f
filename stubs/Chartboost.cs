// Stand-in for the Chartboost ad SDK's calls the game makes: caching is only logged.
namespace ChartboostSDK
{
    public class CBLocation
    {
        public static CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location)
        {
            UnityEngine.Debug.Log("Chartboost cacheInterstitial");
        }
    }
}
