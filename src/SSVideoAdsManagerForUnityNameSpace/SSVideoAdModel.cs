/*
 * Plain data record for one reward-video placement: its platform, key, id, cap and priority.
 */
using UnityEngine;

namespace SSVideoAdsManagerForUnityNameSpace
{
    public sealed class SSVideoAdModel
    {
        public ZFRewardVideoType platform;
        public string placementKey;
        public string placementId;
        public int cap;
        public uint placementInsidePriority;

    }
}
