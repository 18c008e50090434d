/*
 * Shared base for game windows opened from the map. ShowWindow creates the common bars once and
 * passes the map's GameInfo to initView, which lets the subclass load its level UI. After a play,
 * showReward counts a star and reports tracking, then after delays shows the reward flow and
 * animates coins into the title bar. It then credits them and either opens the coin-bar guide or
 * returns to the map once all stars are collected. While isPlaying is set, the back and title-bar
 * handlers do nothing.
 */
using Bridge.Data;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using Module;
using Module.Game;
using NorsaRia.Scripts.View.HomeBox;
using GiftUtils;
using LitJson;
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;
using BaseCore.Singleton;
using NorsaRia.Scripts.Module.Analysis;
using NorsaRia.Scripts.Module.BonusChest;
using GiftCore;
using GiftCore.General;
using NotificationCenter;
using View.Data;
using View.Holder;

namespace View.Window
{
    public abstract partial class UIBaseGameWindow : UIWindowBase
    {
        /// <summary>
        /// Created from CommonBarPrefab on the first ShowWindow and reused on later calls.
        /// </summary>
        [HideInInspector]
        public CommonBars CommonBars;

        /// <summary>
        /// Read by showReward, doWithAdStatus and judge2Close; reward, collected_star and
        /// star_count decide the coin animation and whether the window closes.
        /// </summary>
        protected GameReward curGameReward;
        protected bool isPlaying;

        [HideInInspector]
        public GameInfo _GameInfo;
        public GameObject CommonBarPrefab;

        /// <summary>
        /// Start reads _GameInfo.game_level, so _GameInfo must be set before the first frame; only
        /// level 2 opens the WindowID_RewardX2 window.
        /// </summary>
        private void Start()
        {
            if (_GameInfo.game_level == 2)
            {
                UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_RewardX2);
            }

            InitInStart();
        }

        protected virtual void InitInStart()
        {
        }


        public virtual void initView(GameInfo gameInfo)
        {
            // Any level above 1 plays the double_rewards sound, whereas Start opens the extra
            // window only for exactly level 2.
            if (gameInfo.game_level > 1)
            {
                AudioController.Instance.SoundPlay("double_rewards");
            }

            LoadUiByLevel(gameInfo.game_level);
        }

        protected abstract void LoadUiByLevel(int gameInfoGameLevel);

        public void showReward(string rewardFrom)
        {
            // A star is added for every reward shown, before tracking reads
            // curGameReward.collected_star.
            GameManager.getInstance().AddCollectedStar(1);
            BaseCore.Singleton.Singleton<TrackCenter>.Instance.OnPlayGame(_GameInfo.game_id,
                _GameInfo.game_level, curGameReward.collected_star);
            var ShowAdReq = new ShowAdRequest
            {
                reward_from = rewardFrom,
                reward_count = curGameReward.reward,
                is_big_win = curGameReward.is_big_win
            };

            StartCoroutine(DelayAction(0.8f, () =>
            {
                CommonController.Instance.showReward(ShowAdReq, doWithAdStatus);
            }));
        }

        public override void ShowWindow(BaseWindowContextData contextData = null)
        {
            base.ShowWindow(contextData);
            if (null == this.CommonBars)
            {
                var commonBar = Instantiate(CommonBarPrefab, transform);
                this.CommonBars = commonBar.GetComponent<CommonBars>();
                this.CommonBars.BackButton.doWhenButtonClick = OnBackButtonClicked;
            }

            // Other context types show the window without calling initView.
            if (contextData is DataGameInfoFromMap)
            {
                var data = contextData as DataGameInfoFromMap;
                initView(data.GameInfoData);
            }
        }

        private void doWithAdStatus()
        {
            // After a further 0.5 s, a zero or negative reward skips the coin animation and goes
            // straight to judge2Close.
            StartCoroutine(DelayAction(0.5f, () =>
             {
                 //动画演示金币飞溅
                 if (curGameReward.reward <= 0)
                 {
                     judge2Close();
                 }
                 else
                 {
                     this.CommonBars.showRewardCoins(curGameReward.reward, judge2Close);
                 }
             }));
        }

        private void judge2Close()
        {
            isPlaying = false;
            // Coins are added to GameManager only after the animation has finished.
            GameManager.getInstance().AddCoins(curGameReward.reward);
            // The coin-bar guide takes precedence over returning to the map; when it opens, the
            // window stays.
            if (UIGuideWindow.CheckNeedShowGuide(UIGuideWindow.GuideStep.CoinBar) &&
                this.CommonBars.TitleBar.ExpProgress.value >= 1f)
            {
                UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Guide,
                    new ShowWindowData
                    {
                        contextData = new DataGuideStep
                        {
                            GuideStep = UIGuideWindow.GuideStep.CoinBar,
                        }
                    });
            }
            else
            {
                // The window leaves only when collected_star has reached star_count: 3 of 3
                // returns to the map, while 2 of 3 stays for another play.
                if (curGameReward.collected_star >= curGameReward.star_count)
                    back2Map();
            }
        }

        protected void back2Map()
        {
            var data = new DataGameRewardFromGame
            {
                GameRewardData = curGameReward
            };
            UICenterMasterManager.Instance.PopNavigationWindow(data);
            // The pop carries the reward data back to the map, and then this window object is
            // destroyed at once.
            NGUITools.DestroyImmediate(gameObject);
        }

        public void OnBackButtonClicked()
        {
            if (isPlaying) return;
            back2Map();
        }

        public void OnTitleBarClicked()
        {
            if (isPlaying) return;
            if (UIGuideWindow.CheckGuideIsShowing())
            {
                UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Guide);
                UIGuideWindow.SetGuideIsShowState(false);
            }

            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Wallet);
        }
    }
}
