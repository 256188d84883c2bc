/*
 * Shows a Unity Ads banner at placementId, first initializing Advertisements with gameId if it
 * isn't yet, and hides it on request.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdBanner : MonoBehaviour
{
    [SerializeField] string gameId = "";
    [SerializeField] string placementId = "Banner_Android";

    public void ShowBannerAd()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId);
        }
        Advertisement.Banner.Show(placementId);
    }

    public void HideBannerAd()
    {
        Advertisement.Banner.Hide();
    }
}
