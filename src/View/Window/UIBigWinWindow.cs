/*
 * Popup for a big win. It first shows a box sprite chosen from the reward source, waits ShakeTime
 * and scales the box down over 1.2 s. It then swaps to the win view and plays a sound. A Starter
 * Reward uses the no-ad holder, while any other source shows a big-win ad and the ad holder.
 * Either holder's close callback runs DoWhenClosed.
 */
using System.Collections;
using System.Collections.Generic;
using BaseCore.Singleton;
using DG.Tweening;
using GiftUtils;
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;
using View.Data;
using View.Holder;

namespace View.Window
{
    public class UIBigWinWindow : UIFrameWork.UIWindowBase
    {
        public GameObject ShakeBox;
        public GameObject BigWinObject;
        private DataBigWin _BigWinData;
        public BigWinNoAdHolder _BigWinNoAdHolder;
        public BigWinAdHolder _BigWinAdHolder;
        public float ShakeTime;

        protected override void SetWindowId()
        {
            ID = WindowID.WindowID_BigWin;
        }

        protected override void InitWindowCoreData()
        {
            base.InitWindowCoreData();
            windowData.windowType = UIWindowType.PopUp;
        }

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            InitWindowCoreData();
        }

        public override void ShowWindow(BaseWindowContextData contextData = null)
        {
            base.ShowWindow(contextData);
            // The context must be a DataBigWin, because InitView and OnShakeFinished read its
            // fields.
            _BigWinData = contextData as DataBigWin;
            StartCoroutine(InitView());
        }

        IEnumerator InitView()
        {
            ShakeBox.SetActive(true);
            ShakeBox.GetComponent<UISprite>().spriteName = ResUtils.getWinBoxSpriteByFrom(_BigWinData.rewardFrom);
            BigWinObject.SetActive(false);
            yield return new WaitForSeconds(ShakeTime);
            ShakeBox.transform.DOScale(new Vector3(0.8f, 0.8f), 1.2f).OnComplete(OnShakeFinished);
        }

        void OnShakeFinished()
        {
            ShakeBox.SetActive(false);
            BigWinObject.SetActive(true);
            AudioController.Instance.SoundPlay("big_win");

            // Exact string match; only a Starter Reward skips the ad.
            if (_BigWinData.rewardFrom.Equals("Starter Reward"))
            {
                _BigWinNoAdHolder.gameObject.SetActive(true);
                _BigWinNoAdHolder.reward = _BigWinData.reward;
                _BigWinNoAdHolder.rewardFrom = _BigWinData.rewardFrom;
                _BigWinNoAdHolder.doWhenClosed = DoWhenClosed;
            }
            else
            {
                Singleton<GiftAdsShowManager>.Instance.ShowBigWinAd(_BigWinData.rewardFrom, null, _BigWinData.rewardFrom,
                    _BigWinData.reward);
                _BigWinAdHolder.reward = _BigWinData.reward;
                _BigWinAdHolder.gameObject.SetActive(true);
                // The ad path hides the big-win ad before running the shared close steps.
                _BigWinAdHolder.DoWhenClosed = () =>
                {
                    MonoSingleton<GiftNativeAdsBridge>.Instance._HideBigWinAd();
                    DoWhenClosed();
                };
            }
        }

        void DoWhenClosed()
        {
            // The window closes through the manager, then the caller's callback runs, and only
            // then is the object destroyed.
            UIFrameWork.UICenterMasterManager.Instance.CloseWindow(WindowID.WindowID_BigWin);
            if (_BigWinData.doWhenWindowClosed != null)
            {
                _BigWinData.doWhenWindowClosed();
            }

            NGUITools.DestroyImmediate(gameObject);
        }
    }
}
