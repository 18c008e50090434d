using System.Collections.Generic;

namespace GiftNewwork
{
    /// <summary>
    /// Read back as Module.User.IapConfig (iap_list of IapInfo).
    /// </summary>
    public class GiftIAPConfig
    {
        public List<IapItem> iap_list;

        public class IapItem
        {
            public string product_id;
            public string sku;
            public double price;
            public string place;
            public int reward_count;
        }
    }
}
