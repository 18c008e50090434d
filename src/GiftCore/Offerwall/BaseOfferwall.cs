/*
 * Abstract offerwall with a single show operation. The enum names double as string keys, as in
 * OfferWallManager.
 */
using GiftCore;
using GiftNewwork;
using BaseCore.Singleton;
using UnityEngine;
namespace GiftCore.Offerwall
{
    public abstract class BaseOfferwall
    {
        protected BaseOfferwall()
        {
        }
        public enum OfferWallName
        {
            Fyber,
            Tapjoy,
            IRONSOURCE
        }

        public abstract void ShowOfferWall();

    }
}
