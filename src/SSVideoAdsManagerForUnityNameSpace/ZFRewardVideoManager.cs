using System.Collections.Generic;
using BaseCore.Singleton;
using UnityEngine;

namespace SSVideoAdsManagerForUnityNameSpace
{
    /// <summary>
    /// Rewarded video entry point: keeps the platform app ids and placements, asks the platform
    /// managers for videos, and reports to its observers. Only platforms with a manager in the
    /// project are asked; today that is Vungle (SSVungleRewardVideoManager).
    /// </summary>
    public class ZFRewardVideoManager : Singleton<ZFRewardVideoManager>, ISSRewardVideoPlatformDelegate
    {
        private string vungleAppId;

        private List<SSVideoPlacementModel> placements = new List<SSVideoPlacementModel>();
        private string currentPlacementKey;

        // Loaded videos, by the priority of their id in the current placement.
        private readonly List<SSVideoAdModel> readyVideos = new List<SSVideoAdModel>();
        private readonly List<IZFRewardVideoManagerDelegate> observers = new List<IZFRewardVideoManagerDelegate>();
        private IZFRewardVideoManagerDelegate playingObserver;
        private SSVungleRewardVideoManager vungleManager;
        private string vungleRequest;

        public ZFRewardVideoStatus Status { get; private set; }

        public void ConfigVungle(string appId)
        {
            vungleAppId = appId;
        }

        // AdMob and IronSource have no manager in the project, so their ids are not used.
        public void ConfigAdMobAppId(string appId)
        {
            SSVideoLog.Log("no manager for AdMob, app id " + appId + " not used");
        }

        public void ConfigIronSource(string appKey)
        {
            SSVideoLog.Log("no manager for IronSource, app key " + appKey + " not used");
        }

        public void Configure(List<SSVideoPlacementModel> placements, string currentPlacementKey)
        {
            this.placements = placements ?? new List<SSVideoPlacementModel>();
            this.currentPlacementKey = currentPlacementKey;
        }

        /// <summary>
        /// Asks for at most count videos: the first count Vungle ids of the current placement. Ids of
        /// platforms without a manager are skipped.
        /// </summary>
        public void StartRequest(int count)
        {
            SSVideoPlacementModel placement = CurrentPlacement();
            if (placement == null || placement.placementIdsArray == null)
            {
                SSVideoLog.Log("no placement " + currentPlacementKey);
                return;
            }

            List<string> vungleIds = new List<string>();
            foreach (SSVideoPlacementIdModel idModel in placement.placementIdsArray)
            {
                if (idModel.platform != ZFRewardVideoType.Vungle)
                {
                    SSVideoLog.Log("no manager for " + idModel.platform + ", skipped " + idModel.placementId);
                    continue;
                }
                if (vungleIds.Count < count)
                {
                    vungleIds.Add(idModel.placementId);
                }
            }

            if (vungleIds.Count == 0 || string.IsNullOrEmpty(vungleAppId))
            {
                return;
            }
            // Vungle keeps loading what it was given; initialising it again (a relogin) would only
            // double its event handlers.
            string request = vungleAppId + ":" + string.Join(",", vungleIds.ToArray());
            if (request == vungleRequest)
            {
                return;
            }
            vungleRequest = request;
            if (vungleManager == null)
            {
                vungleManager = SSVungleRewardVideoManager.Instance;
                Object.DontDestroyOnLoad(vungleManager.gameObject);
                vungleManager.videoDelegate = this;
            }
            SSVideoLog.Log("request " + vungleManager.platformName + " " + string.Join(",", vungleIds.ToArray()));
            vungleManager.Init(vungleAppId, vungleIds);
        }

        internal void AddObserver(IZFRewardVideoManagerDelegate observer)
        {
            if (!observers.Contains(observer))
            {
                observers.Add(observer);
            }
        }

        /// <summary>
        /// Plays the loaded video of highest priority; the observer hears its start and finish.
        /// </summary>
        internal void Play(IZFRewardVideoManagerDelegate observer)
        {
            if (readyVideos.Count == 0)
            {
                SSVideoLog.Log("no video to play");
                return;
            }
            SSVideoAdModel video = readyVideos[0];
            readyVideos.RemoveAt(0);
            playingObserver = observer;
            UpdateStatus();
            if (video.platform == ZFRewardVideoType.Vungle && vungleManager != null)
            {
                vungleManager.Play(video.placementId);
            }
        }

        public void videoDidRequest(ZFRewardVideoType platform, string placementId)
        {
            SSVideoLog.Log(platform + " requested " + placementId);
        }

        public void videoLoaded(ZFRewardVideoType platform, string placementId)
        {
            SSVideoLog.Log(platform + " loaded " + placementId);
            if (readyVideos.Exists(v => v.platform == platform && v.placementId == placementId))
            {
                return;
            }
            SSVideoAdModel video = new SSVideoAdModel
            {
                platform = platform,
                placementKey = currentPlacementKey,
                placementId = placementId,
                placementInsidePriority = Priority(platform, placementId)
            };
            int index = readyVideos.FindIndex(v => v.placementInsidePriority > video.placementInsidePriority);
            readyVideos.Insert(index < 0 ? readyVideos.Count : index, video);
            UpdateStatus();
        }

        public void videoWillStart(ZFRewardVideoType platform, string placementId, string error)
        {
            if (playingObserver != null)
            {
                playingObserver.videoWillStartPlayingWithPlatform(platform, error);
            }
        }

        public void videoDidImpression(ZFRewardVideoType platform, string placementId)
        {
            SSVideoLog.Log(platform + " impression " + placementId);
        }

        public void videoClosed(ZFRewardVideoType platform, string placementId)
        {
            IZFRewardVideoManagerDelegate observer = playingObserver;
            playingObserver = null;
            if (observer != null)
            {
                observer.videoDidFinishedWithPlatform(platform);
            }
        }

        private SSVideoPlacementModel CurrentPlacement()
        {
            return placements.Find(p => p.placementKey == currentPlacementKey);
        }

        // The id's index in the current placement; ids not listed there come last.
        private uint Priority(ZFRewardVideoType platform, string placementId)
        {
            SSVideoPlacementModel placement = CurrentPlacement();
            if (placement != null && placement.placementIdsArray != null)
            {
                int index = placement.placementIdsArray.FindIndex(m => m.platform == platform && m.placementId == placementId);
                if (index >= 0)
                {
                    return (uint)index;
                }
            }
            return uint.MaxValue;
        }

        /// <summary>
        /// Observers hear only real changes; destroyed scene objects are dropped.
        /// </summary>
        private void UpdateStatus()
        {
            ZFRewardVideoStatus status = readyVideos.Count > 0 ? ZFRewardVideoStatus.Ready : ZFRewardVideoStatus.NotReady;
            if (status == Status)
            {
                return;
            }
            Status = status;
            observers.RemoveAll(o => o is Object && (Object)o == null);
            foreach (IZFRewardVideoManagerDelegate observer in observers.ToArray())
            {
                observer.videoDidUpdateStatus(status);
            }
        }
    }
}
