namespace Module.Wallet
{
    /// <summary>
    /// The first card's price sets GameManager.LevelExp. worth is kept as a string.
    /// </summary>
    [System.Serializable]
    public class CardItem
    {
        /// <summary>
        /// 金额
        /// </summary>
        public string worth;

        /// <summary>
        /// 领取价格
        /// </summary>
        public float price;
    }
}
