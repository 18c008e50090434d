namespace SSVideoAdsManagerForUnityNameSpace
{
    /// <summary>
    /// Observer side of ZFRewardVideoManager.
    /// </summary>
    public static class SSRewardVideoEventExtension
    {
        /// <summary>
        /// The observer then gets every status change.
        /// </summary>
        public static void SS_RegisterVideoObserver(this IZFRewardVideoManagerDelegate observer)
        {
            ZFRewardVideoManager.Instance.AddObserver(observer);
        }

        public static ZFRewardVideoStatus SS_VideoStatus(this IZFRewardVideoManagerDelegate observer)
        {
            return ZFRewardVideoManager.Instance.Status;
        }

        /// <summary>
        /// Plays a loaded video; the observer gets its start and finish, registered or not.
        /// </summary>
        public static void SS_PlayVideo(this IZFRewardVideoManagerDelegate observer)
        {
            ZFRewardVideoManager.Instance.Play(observer);
        }
    }
}
