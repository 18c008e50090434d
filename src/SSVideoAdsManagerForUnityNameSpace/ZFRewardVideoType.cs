namespace SSVideoAdsManagerForUnityNameSpace
{
    /// <summary>
    /// Video ad platforms, in the order of ZFRewardVideoParameters.platformNameForIndex.
    /// </summary>
    public enum ZFRewardVideoType
    {
        Vungle,
        Applovin,
        Adcolony,
        IronSource,
        NativeX,
        Fyber,
        Mobvista,
        Appnext,
        Unity,
        YeahMobi,
        AppOnboard,
        MoPub,
        AdMob,
        Facebook
    }
}
