/*
 * Serializable in-app purchase item: product id, sku, float price, placement string and reward
 * count.
 */
namespace Module.User
{
    /// <summary>
    /// iap item
    /// </summary>
    [System.Serializable]
    public class IapInfo
    {
        public string product_id;
        public string sku;
        public float price;
        public string place;
        public int reward_count;
    }
}
