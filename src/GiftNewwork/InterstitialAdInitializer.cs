/*
 * Sets up interstitial ads from AppConfig: IronSource and AdMob get their app ids, then one
 * placement keyed "global" lists an IronSource, a Facebook and an AdMob id, and that placement is
 * configured before requests start.
 */
using System.Collections.Generic;
using BaseCore.Singleton;
using SSInterstitialAdsForUnity;

namespace GiftNewwork
{
    /// <summary>
    /// Configures the interstitial manager with the ad ids of AppConfig and starts loading.
    /// </summary>
    public class InterstitialAdInitializer
    {
        public static void startInterstitialAds()
        {
            AppConfig appConfig = Singleton<AppConfig>.Instance;
            SSInterstitialAdsManager.Instance.ConfigIronSource(appConfig.ironsource_app_key);
            SSInterstitialAdsManager.Instance.ConfigAdMob(appConfig.admob_app_id, false);

            List<SSInterstitialPlacementIdModel> placementIdModels = new List<SSInterstitialPlacementIdModel>();
            placementIdModels.Add(new SSInterstitialPlacementIdModel(SSInterstitialAdPlatform.IronSource, SSInterstitialAdModel.kInterstitialGlobalPlacementIdForIronSource, 2, 0));
            // Facebook gets no app id call; only its placement id is listed.
            placementIdModels.Add(new SSInterstitialPlacementIdModel(SSInterstitialAdPlatform.Facebook, appConfig.facebook_interstitial_placement_id, 2, 0));
            placementIdModels.Add(new SSInterstitialPlacementIdModel(SSInterstitialAdPlatform.AdMob, appConfig.admob_interstitial_unit_id, 3, 0));

            string placementKey = "global";
            List<SSInterstitialPlacementModel> placementModels = new List<SSInterstitialPlacementModel>();
            placementModels.Add(new SSInterstitialPlacementModel(placementKey, placementIdModels));

            // Both arguments come from placementKey, so the placement's name and the key handed to
            // the manager cannot differ.
            SSInterstitialAdsManager.Instance.Config(placementModels, placementKey);
            SSInterstitialAdsManager.Instance.StartRequest(2);
        }
    }
}
