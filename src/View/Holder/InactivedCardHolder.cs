/*
 * Shows a card item's worth and currency text in Start; CardItem and currencyDesc must be set
 * before it runs.
 */
using Bridge.Data;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using GiftCore;
using GiftUtils;
using Module.Wallet;
using UnityEngine;

namespace View.Holder
{
    public class InactivedCardHolder : MonoBehaviour
    {
        [HideInInspector]
        public CardItem CardItem;
        public UILabel worthLabel;
        public UILabel currencyLabel;
        [HideInInspector]
        public string currencyDesc;

        void Start()
        {
            worthLabel.text = CardItem.worth;
            currencyLabel.text = currencyDesc;
        }

    }
}
