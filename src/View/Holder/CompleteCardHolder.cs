/*
 * Shows a redeemed card's worth, currency text and claim code, and copies the code to the
 * clipboard through the app bridge.
 */
using GiftCore.General;
using UnityEngine;
using BaseCore.Singleton;

namespace View.Holder
{
    public class CompleteCardHolder : BaseCardHolder
    {
        public UILabel codeLabel;
        void Start()
        {
            worthLabel.text = _RedeemedCard.worth;
            currencyLabel.text = currencyDesc;
            codeLabel.text = _RedeemedCard.claim_code;
        }

        public void CopyTextToClipboard()
        {
            AppUnityBridge.Instance._CopyTextToClipboard(_RedeemedCard.claim_code);
        }


    }
}
