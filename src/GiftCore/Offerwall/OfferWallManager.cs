/*
 * Holds one Fyber offerwall built from the offerwall_list entry keyed "Fyber", and shows it only
 * for that exact name once Init has run. Each Init call replaces the previous instance.
 */
using GiftNewwork;
using BaseCore.Singleton;
using UnityEngine;

namespace GiftCore.Offerwall
{
    public class OfferWallManager : Singleton<OfferWallManager>
    {

        private FyberOfferwall _fyberOfferwall;

        public void Init(string userId, GiftOwConfig owConfig)
        {
            _fyberOfferwall = new FyberOfferwall(userId, owConfig.offerwall_list[BaseOfferwall.OfferWallName.Fyber.ToString()]);

        }

        public void ShowOfferWallByName(string offerName)
        {
            if (BaseOfferwall.OfferWallName.Fyber.ToString().Equals(offerName) && _fyberOfferwall != null)
            {
                _fyberOfferwall.ShowOfferWall();
            }
        }

    }
}
