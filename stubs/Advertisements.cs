// Stand-in for the ad service (UnityEngine.Advertisements): no ads are shown here; every
// placement is always ready and every video is watched to its end.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        /// <summary>The video plays to its end.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            UnityEngine.Debug.Log("Advertisement.Show " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
