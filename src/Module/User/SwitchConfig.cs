namespace Module.User
{
    /// <summary>
    /// Field names mirror the host JSON keys.
    /// </summary>
    [System.Serializable]
    public class SwitchConfig
    {
        /// <summary>
        /// 开关 需要前往评价
        /// </summary>
        public bool need_show_rate_us;
    }
}
