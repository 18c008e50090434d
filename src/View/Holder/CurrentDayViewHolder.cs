/*
 * Shows the playable day's number, star progress, cover and maximum-reward line, and opens the map
 * window for that day. Each enable refreshes the stars and starts a punch animation on the scene's
 * Entry button, which is paused again on disable. Opening the map also closes any showing guide.
 */
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using NorsaRia.Scripts.View.HomeBox;
using System;
using UnityEngine;
using UIFrameWork;
using View.Window;
using View.Data;
using GiftUtils;
using UIFrameWork.Model;
using BaseCore.Singleton;
using DG.Tweening;

namespace View.Holder
{
    public class CurrentDayViewHolder : MonoBehaviour
    {
        [HideInInspector]
        public Module.DayInfo dayInfo;
        public UILabel dayNumber;
        public UILabel rate;
        public UILabel maxReward;
        [HideInInspector]
        public Action<bool, bool> doWhenMapWindowClosed;
        public UISprite cover;

        public GameObject finishedTag;
        /// <summary>
        /// “开始游戏”按钮的动画对象的动画序列
        /// </summary>
        private Sequence _EnterBtnAnimSequence = null;

        void Start()
        {
            dayNumber.text = dayInfo.day.ToString();

            RefreshStarsLabel();
            cover.spriteName = ResUtils.getDayCoverNameByIndex(dayInfo.day);
            string content = string.Format("Estimated income up to {0}", dayInfo.max_reward);
            maxReward.text = content;
        }

        private void RefreshStarsLabel()
        {
            rate.text = dayInfo.collected_star + "/" + dayInfo.star_count;
        }

        private void OnEnable()
        {
            // Refreshing here as well as in Start updates the star count each time the holder is
            // shown again.
            RefreshStarsLabel();

            // GameObject.Find searches the whole scene for an active object named Entry; if there
            // is none, the next use throws.
            Transform btnEnterTrans = GameObject.Find("Entry").transform;
            this._EnterBtnAnimSequence = AnimationUtils.GetBtnPunchAnim(btnEnterTrans, btnEnterTrans.localPosition.y, -btnEnterTrans.GetComponent<UISprite>().height);
        }

        private void OnDisable()
        {
            if (this._EnterBtnAnimSequence != null)
                this._EnterBtnAnimSequence.Pause();
        }

        /// <summary>
        /// 显示已通关的标记
        /// </summary>
        public void ShowFinishedTag()
        {
            // Only shows the tag; nothing here hides it again.
            AudioController.Instance.SoundPlay("stamp");
            this.finishedTag.SetActive(true);
        }


        public void enterMap()
        {
            UICenterMasterManager.Instance.ShowWindow(
                WindowID.WindowID_Map
                , new ShowWindowData { contextData = new StartDataHomeWindow { DayInfo = dayInfo, doWhenMapWindowClosed = this.doWhenMapWindowClosed } });

            // 强引导关闭
            if (UIGuideWindow.CheckGuideIsShowing())
            {
                // Also clears the guide's showing flag so later checks see it as closed.
                UIFrameWork.UICenterMasterManager.Instance.HideWindow(UIFrameWork.WindowID.WindowID_Guide, null);
                UIGuideWindow.SetGuideIsShowState(false);
            }

        }
    }
}
