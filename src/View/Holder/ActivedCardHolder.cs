/*
 * Shows a redeemable card's price progress against the player's coins and handles the claim
 * button. When the coins cover the price, a claim request goes through the bridge and its response
 * is handed to doWhenClaimed. Otherwise the button squashes and the no-wallet title bar shakes.
 * Either way, an open guide window is closed.
 */
using Bridge.Data;
using DG.Tweening;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using GiftCore;
using GiftUtils;
using Module.Wallet;
using System;
using UIFrameWork;
using UnityEngine;
using View.Window;

namespace View.Holder
{
    public class ActivedCardHolder : MonoBehaviour
    {
        [HideInInspector]
        public CardItem CardItem;
        public GameObject claimButton;
        public UILabel progressValue;
        public UIProgressBar ProgressBar;
        public UILabel worthLabel;
        public UILabel currencyLabel;
        [HideInInspector]
        public string currency;
        [HideInInspector]
        public string cardType;
        [HideInInspector]
        public string currencyDesc;
        /// <summary>
        /// Receives the bridge response and this holder, so the owner can tell which card was
        /// claimed.
        /// </summary>
        public Action<PlatformResponse, ActivedCardHolder> doWhenClaimed;

        private Transform _noWalletTitleBar;
        private Vector3 _NowalletTitleBarOriginPosition;
        void Start()
        {
            int curCoins = NorsaRia.Scripts.GameManager.getInstance().Coins;
            int needCoins = NumberUtils.float2Int(CardItem.price);
            bool enough = curCoins >= needCoins;

            claimButton.GetComponent<UISprite>().spriteName = enough ? "btnClaim@3x" : "btnClaim2@3x";
            progressValue.text = curCoins + "/" + needCoins;
            // Price is a float, so this divides as floats: 300 coins against a 500 price gives
            // 0.6.
            ProgressBar.value = curCoins / CardItem.price;
            worthLabel.text = CardItem.worth;
            currencyLabel.text = currencyDesc;

            // Stores the bar's resting position so the shake in onClaimButtonClicked can put it
            // back exactly.
            _noWalletTitleBar = transform.Find("NoWalletTitleBar").transform;
            _NowalletTitleBarOriginPosition = _noWalletTitleBar.localPosition;
        }
        public void onClaimButtonClicked()
        {
            // Coins are read again here because they may have changed since Start drew the label.
            int curCoins = NorsaRia.Scripts.GameManager.getInstance().Coins;
            int needCoins = NumberUtils.float2Int(CardItem.price);
            bool enough = curCoins >= needCoins;

            if (enough)
            {
                ClaimCardRequest request = new ClaimCardRequest();
                request.card_type = cardType;
                request.currency = currency;
                request.worth = CardItem.worth;
                Gift3Bridge.Instance.claimCard(request, new Callback((onClaimResponse) =>
                {
                    if (doWhenClaimed != null)
                    {
                        doWhenClaimed(onClaimResponse, this);
                    }
                }));
            }
            else
            {
                // 自定义强引导 2019-10-30
                DOTween.Sequence()
                    .Append(this.claimButton.transform.DOScale(0.85f, 0.17f))
                    .Append(this.claimButton.transform.DOScale(1.0f, 0.05f));
                // Shakes the bar sideways for 2 seconds with up to 150 units of horizontal
                // strength, then restores the saved position.
                this._noWalletTitleBar.DOShakePosition(2, new Vector3(150, 0), 10, 60, false).OnComplete(() =>
                {
                    this._noWalletTitleBar.localPosition = this._NowalletTitleBarOriginPosition;
                });
            }
            // 强引导关闭
            if (UIGuideWindow.CheckGuideIsShowing())
            {
                // Runs whether or not the claim was sent, and also clears the guide's showing
                // flag.
                UIFrameWork.UICenterMasterManager.Instance.HideWindow(UIFrameWork.WindowID.WindowID_Guide, null);
                UIGuideWindow.SetGuideIsShowState(false);
            }

        }

    }
}
