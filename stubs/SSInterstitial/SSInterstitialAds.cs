// Stand-in for the SSInterstitialAdsForUnity interstitial ad SDK: config, load and show, with impression, dismiss and status callbacks.
using System.Collections.Generic;
using UnityEngine;

namespace SSInterstitialAdsForUnity
{
    public delegate void InterstitialManager_DidDismiss(string platform, string placementId);
    public delegate void InterstitialManager_DidImpression(string platform, string placementId);
    public delegate void InterstitialManager_DidClick(string platform, string placementId);
    public delegate void InterstitialManager_DidUpdateStatus(SSInterstitialAdsStatus status);

    public enum SSInterstitialAdsStatus { NotReady, Loading, Ready, Showing }

    public enum SSInterstitialAdPlatform { IronSource, Facebook, AdMob }

    public class SSInterstitialAdModel
    {
        /// <summary>ironSource's default interstitial placement name.</summary>
        public static string kInterstitialGlobalPlacementIdForIronSource = "DefaultInterstitial";
    }

    public class SSInterstitialPlacementIdModel
    {
        internal readonly SSInterstitialAdPlatform platform;
        internal readonly string placementId;
        internal readonly int cap;
        internal readonly int failedTimes;

        public SSInterstitialPlacementIdModel(SSInterstitialAdPlatform platform, string placementId, int cap, int failedTimes)
        {
            this.platform = platform;
            this.placementId = placementId;
            this.cap = cap;
            this.failedTimes = failedTimes;
        }
    }

    public class SSInterstitialPlacementModel
    {
        internal readonly string placementKey;
        internal readonly List<SSInterstitialPlacementIdModel> placementIds;

        public SSInterstitialPlacementModel(string placementKey, List<SSInterstitialPlacementIdModel> placementIdsArray)
        {
            this.placementKey = placementKey;
            placementIds = placementIdsArray != null ? new List<SSInterstitialPlacementIdModel>(placementIdsArray) : new List<SSInterstitialPlacementIdModel>();
        }
    }

    /// <summary>
    /// Loads at once. StartRequest(count) keeps up to count ads ready, taken from the current
    /// placement's ids in order, at most cap ads per id, only from platforms that can serve
    /// (IronSource after ConfigIronSource, AdMob after ConfigAdMob; Facebook needs no app config).
    /// Show gives the oldest ready ad: impression, then dismiss, then the cache is filled again.
    /// </summary>
    public class SSInterstitialAdsManager
    {
        static readonly SSInterstitialAdsManager instance = new SSInterstitialAdsManager();
        public static SSInterstitialAdsManager Instance { get { return instance; } }

        public InterstitialManager_DidDismiss InterstitialsDidDismiss;
        public InterstitialManager_DidImpression InterstitialsDidImpression;
        public InterstitialManager_DidClick InterstitialsDidClick;
        public InterstitialManager_DidUpdateStatus InterstitialsDidUpdateStatus;

        string ironSourceAppKey;
        string adMobAppId;
        SSInterstitialPlacementModel current;
        int requestCount;
        readonly List<SSInterstitialPlacementIdModel> ready = new List<SSInterstitialPlacementIdModel>();

        public void ConfigIronSource(string appKey)
        {
            Debug.Log("[SSInterstitial] ConfigIronSource " + appKey);
            ironSourceAppKey = appKey;
        }

        public void ConfigAdMob(string appId, bool isBidding)
        {
            Debug.Log("[SSInterstitial] ConfigAdMob " + appId + " " + isBidding);
            adMobAppId = appId;
        }

        public void Config(List<SSInterstitialPlacementModel> models, string currentPlacementKey)
        {
            current = null;
            if (models != null)
            {
                current = models.Find(m => m.placementKey == currentPlacementKey);
            }
            ready.Clear();
            Debug.Log("[SSInterstitial] Config " + currentPlacementKey + (current == null ? " (no such placement)" : " with " + current.placementIds.Count + " ids"));
        }

        public void StartRequest(int count)
        {
            requestCount = count;
            Debug.Log("[SSInterstitial] StartRequest " + count);
            Fill();
        }

        public bool CanShowInterstitials()
        {
            return ready.Count > 0;
        }

        public void Show()
        {
            if (ready.Count == 0)
            {
                Debug.Log("[SSInterstitial] Show: no interstitial ready");
                return;
            }
            SSInterstitialPlacementIdModel ad = ready[0];
            ready.RemoveAt(0);
            string platform = ad.platform.ToString();
            Debug.Log("[SSInterstitial] Show " + platform + " " + ad.placementId);
            UpdateStatus(SSInterstitialAdsStatus.Showing);
            if (InterstitialsDidImpression != null) InterstitialsDidImpression(platform, ad.placementId);
            if (InterstitialsDidDismiss != null) InterstitialsDidDismiss(platform, ad.placementId);
            Fill();
        }

        bool CanServe(SSInterstitialPlacementIdModel id)
        {
            if (string.IsNullOrEmpty(id.placementId)) return false;
            switch (id.platform)
            {
                case SSInterstitialAdPlatform.IronSource: return !string.IsNullOrEmpty(ironSourceAppKey);
                case SSInterstitialAdPlatform.AdMob: return !string.IsNullOrEmpty(adMobAppId);
                default: return true;
            }
        }

        void Fill()
        {
            if (current == null || ready.Count >= requestCount)
            {
                UpdateStatus(ready.Count > 0 ? SSInterstitialAdsStatus.Ready : SSInterstitialAdsStatus.NotReady);
                return;
            }
            UpdateStatus(SSInterstitialAdsStatus.Loading);
            foreach (SSInterstitialPlacementIdModel id in current.placementIds)
            {
                if (!CanServe(id)) continue;
                int cached = ready.FindAll(r => r == id).Count;
                for (; cached < id.cap && ready.Count < requestCount; cached++)
                {
                    ready.Add(id);
                }
            }
            UpdateStatus(ready.Count > 0 ? SSInterstitialAdsStatus.Ready : SSInterstitialAdsStatus.NotReady);
        }

        void UpdateStatus(SSInterstitialAdsStatus status)
        {
            if (InterstitialsDidUpdateStatus != null) InterstitialsDidUpdateStatus(status);
        }
    }
}
