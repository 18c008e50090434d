/*
 * Mutable record of one platform placement id, holding its cap and a running count of failures.
 */
using UnityEngine;

namespace SSVideoAdsManagerForUnityNameSpace
{
    public sealed class SSVideoPlacementIdModel
    {
        public ZFRewardVideoType platform;
        public string placementId;
        public int cap;
        public int failedTimes;

        /// <summary>
        /// failedTimes defaults to 0, so callers that omit it start with no failures counted.
        /// </summary>
        public SSVideoPlacementIdModel(ZFRewardVideoType platform, string placementId, int cap,int failedTimes = 0)
        {
            this.platform = platform;
            this.placementId = placementId;
            this.cap = cap;
            this.failedTimes = failedTimes;
        }

    }
}
