namespace SSVideoAdsManagerForUnityNameSpace
{
    /// <summary>
    /// An observer of the video manager (register it with SS_RegisterVideoObserver).
    /// </summary>
    public interface IZFRewardVideoManagerDelegate
    {
        void videoDidUpdateStatus(ZFRewardVideoStatus status);
        void videoWillStartPlayingWithPlatform(ZFRewardVideoType platform, string error);
        void videoDidFinishedWithPlatform(ZFRewardVideoType platform);
    }

    /// <summary>
    /// What a platform manager reports to ZFRewardVideoManager.
    /// </summary>
    public interface ISSRewardVideoPlatformDelegate
    {
        void videoDidRequest(ZFRewardVideoType platform, string placementId);
        void videoLoaded(ZFRewardVideoType platform, string placementId);
        void videoWillStart(ZFRewardVideoType platform, string placementId, string error);
        void videoDidImpression(ZFRewardVideoType platform, string placementId);
        void videoClosed(ZFRewardVideoType platform, string placementId);
    }
}
