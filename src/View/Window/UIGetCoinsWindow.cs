/*
 * Shows a popup for coins earned from a named source, or a "no rewards" view when the amount is
 * zero or less, and closes it when the button is pressed. For the "Starter Reward" source the
 * press closes the popup directly. For every other source it first goes through ShowAdAfterReward,
 * and doWhenAdClosed does the closing. Both paths close through the manager, run the caller's
 * doWhenWindowClosed and destroy the window object.
 */
using System;
using DG.Tweening;
using GiftCore;
using UnityEngine;
using UIFrameWork;
using UIFrameWork.Model;
using View.Data;

namespace View.Window
{
    public class UIGetCoinsWindow : UIWindowBase
    {
        public UILabel coinsFrom;
        public UILabel coinsAmout;
        /// <summary>
        /// Kept so the button handler knows the source and the close callback.
        /// </summary>
        private DataGetCoinsInfo _dataGetCoinsInfo;
        public GameObject rewardsBlock;

        public GameObject noRewardsBlock;
        public GameObject coolButton;
        public UILabel buttonLabel;

        protected override void SetWindowId()
        {
            this.ID = WindowID.WindowID_Get_Coins;
        }

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            this.InitWindowCoreData();
        }

        public override void ShowWindow(BaseWindowContextData contextData = null)
        {
            base.ShowWindow(contextData);
            DataGetCoinsInfo dataGetCoinsInfo = contextData as DataGetCoinsInfo;
            this.initView(dataGetCoinsInfo);
        }

        private void initView(DataGetCoinsInfo gameGetCoins)
        {
            this._dataGetCoinsInfo = gameGetCoins;
            // A zero or negative amount shows the empty block with an "OK" button instead of the
            // coin animation.
            if (gameGetCoins.coinsAmout <= 0)
            {
                this.rewardsBlock.SetActive(false);
                this.noRewardsBlock.SetActive(true);
                this.buttonLabel.text = "OK";
            }
            else
            {
                this.rewardsBlock.SetActive(true);
                this.noRewardsBlock.SetActive(false);
                this.buttonLabel.text = "Cool";

                this.coinsFrom.text = gameGetCoins.coinsFrom;
                this.coinsAmout.text = "x " + gameGetCoins.coinsAmout;
                // The coin is found by the name "Coin" anywhere in the scene. It starts at zero
                // scale and flies along a curved path that ends at y 300 over 0.7 s. Join runs the
                // 1 s scale-up to 1.1 alongside the path rather than after it.
                Transform transform = GameObject.Find("Coin").transform;
                transform.localScale = new Vector3(0f, 0f, 1f);
                DOTween.Sequence().Append(
                        transform.DOLocalPath(new Vector3[]
                        {
                            new Vector3(0, -600f, 0f),
                            new Vector3(0f, 600f, 0f),
                            new Vector3(0f, 300f, 0f)
                        }, 0.7f, PathType.CatmullRom)
                    )
                    .Join(transform.DOScale(1.1f, 1f));
            }

            // Assigning onClick replaces any earlier handler, so showing the window again does not
            // stack clicks.
            UIEventListener.Get(this.coolButton).onClick = this.OnCoolBtnClicked;
        }

        public void OnCoolBtnClicked(GameObject o)
        {
            if ("Starter Reward".Equals(this._dataGetCoinsInfo.coinsFrom))
            {
                UICenterMasterManager.Instance.CloseWindow(this.ID);

                if (this._dataGetCoinsInfo.doWhenWindowClosed != null)
                {
                    this._dataGetCoinsInfo.doWhenWindowClosed();
                }

                NGUITools.DestroyImmediate(this.gameObject);
                return;
            }

            // The ad manager calls doWhenAdClosed when it is done, and that method closes the
            // window.
            BaseCore.Singleton.Singleton<GiftAdsShowManager>.Instance.ShowAdAfterReward(this._dataGetCoinsInfo.coinsFrom,this.doWhenAdClosed);
        }

        private void doWhenAdClosed()
        {
            UICenterMasterManager.Instance.CloseWindow(this.ID);

            if (this._dataGetCoinsInfo.doWhenWindowClosed != null)
            {
                this._dataGetCoinsInfo.doWhenWindowClosed();
            }

            NGUITools.DestroyImmediate(this.gameObject);
        }

        protected override void InitWindowCoreData()
        {
            base.InitWindowCoreData();
            this.windowData.windowType = UIWindowType.PopUp;
            this.windowData.showMode = UIWindowShowMode.DoNothing;
            // Unlike the other popups here, this one keeps normal navigation.
            this.windowData.navigationMode = UIWindowNavigationMode.NormalNavigation;
        }
    }
}
