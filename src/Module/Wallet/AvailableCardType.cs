namespace Module.Wallet
{
    /// <summary>
    /// 可领取的卡片类型 google play/ironSource /steam
    /// </summary>
    [System.Serializable]
    public class AvailableCardType
    {
        /// <summary>
        /// Field names mirror the host JSON keys.
        /// </summary>
        public string card_type;
        public string desc;
    }
}
