namespace Module.User
{
    /// <summary>
    /// Nested config sections parsed from host JSON. offerwall_action is initialised to "Fyber",
    /// the same default TriggerOfferwallBox has.
    /// </summary>
    [System.Serializable]
    public class MiscConfig
    {
        /// <summary>
        /// AI配置
        /// </summary>
        public AISettings ai_config;

        /// <summary>
        /// 解锁方式
        /// </summary>
        public UnlockCondition[] mode_unlock;

        /// <summary>
        /// 观看视频可获得金币数
        /// </summary>
        public int watch_video_coins;

        /// <summary>
        /// 广告墙信息
        /// </summary>
        public TriggerOfferwallBox trigger_offerwall_box;
        /// <summary>
        /// offerwall action
        /// </summary>
        public string offerwall_action = "Fyber";
    }
}
