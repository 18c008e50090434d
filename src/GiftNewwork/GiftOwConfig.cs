using System.Collections.Generic;

namespace GiftNewwork
{
    /// <summary>
    /// Offer walls by name ("Fyber").
    /// </summary>
    public class GiftOwConfig
    {
        public Dictionary<string, OfferConfig> offerwall_list;

        public class OfferConfig
        {
            public string app_id;
            public string client_secret;
        }
    }
}
