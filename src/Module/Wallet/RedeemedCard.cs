namespace Module.Wallet
{
    /// <summary>
    /// When status is "cooling_down", card_timestamp becomes the PlayerPrefs key for the saved
    /// cooldown end.
    /// </summary>
    [System.Serializable]
    public class RedeemedCard
    {
        /// <summary>
        /// amount
        /// </summary>
        public string worth;

        /// <summary>
        /// currency
        /// </summary>
        public string currency;

        /// <summary>
        /// type google play , iron source. spinner 
        /// </summary>
        public string card_type;

        /// <summary>
        /// claim card time
        /// </summary>
        public long card_timestamp;

        /// <summary>
        /// claim status
        /// </summary>
        public string status;

        /// <summary>
        /// 冷却时间
        /// </summary>
        public long cool_down_remain_time;

        public string claim_code;
    }
}
