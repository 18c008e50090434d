using BaseCore.Singleton;

namespace SSVideoAdsManagerForUnityNameSpace
{
    /// <summary>
    /// Base of one platform's video manager: a scene singleton that reports to videoDelegate.
    /// </summary>
    public class SSBaseRewardVideoManager<T> : MonoSingleton<T> where T : SSBaseRewardVideoManager<T>
    {
        protected internal string platformName;
        protected internal ISSRewardVideoPlatformDelegate videoDelegate;
    }
}
