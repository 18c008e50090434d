/*
 * Sets up rewarded video from AppConfig: app ids go to ZFRewardVideoManager, one placement keyed
 * "global" lists five platform ids, and that placement is made current before requests start. The
 * manager loads only Vungle, so it logs and skips the other entries.
 */
using System.Collections.Generic;
using BaseCore.Singleton;
using SSVideoAdsManagerForUnityNameSpace;

namespace GiftNewwork
{
    /// <summary>
    /// Configures the rewarded video manager with the ad ids of AppConfig and starts loading.
    /// </summary>
    public class VideoAdInitializer
    {
        public static void startVideoAds()
        {
            AppConfig appConfig = Singleton<AppConfig>.Instance;
            ZFRewardVideoManager.Instance.ConfigVungle(appConfig.vungle_app_id);
            // ConfigAdMobAppId and ConfigIronSource only log their ids, and no loader uses them.
            ZFRewardVideoManager.Instance.ConfigAdMobAppId(appConfig.admob_app_id);
            ZFRewardVideoManager.Instance.ConfigIronSource(appConfig.ironsource_app_key);

            List<SSVideoPlacementIdModel> placementIdModels = new List<SSVideoPlacementIdModel>();
            // List order sets playback priority: a loaded video's priority is its index here, so
            // Vungle ranks first.
            placementIdModels.Add(new SSVideoPlacementIdModel(ZFRewardVideoType.Vungle, appConfig.vungle_placement_id, 1, 0));
            placementIdModels.Add(new SSVideoPlacementIdModel(ZFRewardVideoType.AdMob, appConfig.admob_rewarded_unit_id, 1, 0));
            placementIdModels.Add(new SSVideoPlacementIdModel(ZFRewardVideoType.IronSource, ZFRewardVideoParameters.kGlobalPlacementIdForIronSource, 1, 0));
            placementIdModels.Add(new SSVideoPlacementIdModel(ZFRewardVideoType.Facebook, appConfig.facebook_video_placement_id, 1, 0));
            placementIdModels.Add(new SSVideoPlacementIdModel(ZFRewardVideoType.Applovin, ZFRewardVideoParameters.kGlobalPlacementIdForAppLovin, 1, 0));

            string placementKey = "global";
            List<SSVideoPlacementModel> placementModels = new List<SSVideoPlacementModel>();
            placementModels.Add(new SSVideoPlacementModel(placementKey, placementIdModels));

            ZFRewardVideoManager.Instance.Configure(placementModels, placementKey);
            // At most two Vungle ids are requested, and this list has one. A repeat call with the
            // same app id and ids returns without initialising Vungle again.
            ZFRewardVideoManager.Instance.StartRequest(2);
        }
    }
}
