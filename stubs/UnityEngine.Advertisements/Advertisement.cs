// Stand-in for the Unity Ads banner: ads are a service that is not rebuilt; it shows nothing,
// reaches no network and only keeps whether a banner is up.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        public static class Banner
        {
            public static bool isShowing { get; private set; }

            public static void Show(string placementId)
            {
                isShowing = true;
            }

            public static void Hide()
            {
                isShowing = false;
            }
        }
    }
}
