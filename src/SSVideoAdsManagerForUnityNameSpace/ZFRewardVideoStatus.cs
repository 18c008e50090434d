namespace SSVideoAdsManagerForUnityNameSpace
{
    /// <summary>
    /// Whether a video can be played now. Ready and ZFRewardVideo_Cached are two names for the same
    /// value: a loaded video is waiting.
    /// </summary>
    public enum ZFRewardVideoStatus
    {
        NotReady = 0,
        Ready = 1,
        ZFRewardVideo_Cached = Ready
    }
}
