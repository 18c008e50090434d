using UnityEngine;

namespace Module.Ad
{
    /// <summary>
    /// Placement, status and type strings for ads. They are matched by exact value, so a value must
    /// stay the same everywhere it is compared.
    /// </summary>
    public class AdConstant
    {
        /// <summary>
        /// 广告来源 设置
        /// </summary>
        public const string AD_PLACEMENT_SETTING = "setting";

        /// <summary>
        /// 广告来源 解锁皮肤
        /// </summary>
        public const string AD_PLACEMENT_UNLOCK_SKIN = "skin";
        
        /// <summary>
        /// 广告来源 - Loading
        /// </summary>
        public const string AD_PLACEMENT_LOADING = "loading";

        /// <summary>
        /// 广告来源  - 领取奖励
        /// </summary>
        public const string AD_PLACEMENT_REWARD = "reward";

        /// <summary>
        /// ad closed
        /// </summary>
        public const string AD_STATUS_CLOSED = "closed";

        /// <summary>
        /// ad error
        /// </summary>
        public const string AD_STATUS_ERROR = "";

        /// <summary>
        /// 广告类型 -视频
        /// </summary>
        public const string AD_TYPE_VIDEO = "video";

        /// <summary>
        /// 广告类型 -信息流
        /// </summary>
        public const string AD_TYPE_NATIVE = "native";

        /// <summary>
        /// 广告类型- 冷却状态
        /// </summary>
        public const string AD_TYPE_COOLDOWN = "cooldown";
    }
}
