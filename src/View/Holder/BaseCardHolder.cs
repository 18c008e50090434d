/*
 * Shared fields for card holders: worth and currency labels, the currency text and the redeemed
 * card that subclasses display.
 */
using UnityEngine;

using Module.Wallet;

namespace View.Holder
{
    public class BaseCardHolder : MonoBehaviour
    {
        public UILabel worthLabel;
        public UILabel currencyLabel;
        [HideInInspector]
        public string currencyDesc;
        [HideInInspector]
        public RedeemedCard _RedeemedCard;
    }
}
