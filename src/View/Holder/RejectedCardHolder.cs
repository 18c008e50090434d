/*
 * Shows the redeemed card's worth and currency text once, in Start.
 */
using UnityEngine;

using Module.Wallet;

namespace View.Holder
{
    public class RejectedCardHolder : BaseCardHolder
    {
        void Start()
        {
            worthLabel.text = _RedeemedCard.worth;
            currencyLabel.text = currencyDesc;
        }

    }
}
