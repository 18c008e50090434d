namespace NorsaRia.Scripts.Module
{
    /// <summary>
    /// Field names mirror the host JSON keys and must keep their exact spelling.
    /// </summary>
    [System.Serializable]
    public class BonusChestGameConfig
    {
        /// <summary>
        /// 观看视频可用的时间
        /// </summary>
        public long watch_video_time_reward;

        /// <summary>
        /// 观看视频的次数
        /// </summary>
        public int max_play_times;
    }
}
