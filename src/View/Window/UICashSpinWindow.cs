/*
 * Builds a prize wheel from the reward list in the game manager's config, spins it once the player
 * has collected enough stars, and pays out the reward the platform reports. ShowWindow lays out
 * one item per reward at its own clockwise angle. startSpin sets isPlaying, asks the bridge for
 * the reward and starts a free spin toward -1800 degrees. onGameReward then swaps in a tween that
 * ends on the winning slice, and onFinishReward clears the flag, shows the reward and resets the
 * stars. closeWindow does nothing while isPlaying is set, and on closing it hands the stored
 * reward to the opener's callback; Update plays a tick sound as the wheel turns.
 */
using System;
using System.Collections.Generic;
using BaseCore.Singleton;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using NorsaRia.Scripts.Module.Analysis;
using GiftCore;
using GiftUtils;
using LitJson;
using Module;
using Module.Game;
using NotificationCenter;
using UnityEngine;
using UnityEngine.UI;
using UIFrameWork;
using UIFrameWork.Model;
using View.Data;
using View.Holder;

namespace View.Window
{
    public class UICashSpinWindow : UIWindowBase
    {
        /// <summary>
        /// Reward identifiers in wheel order. The position of each entry fixes the angle of its
        /// slice, so onGameReward finds the winning slice by looking up the reported reward in this
        /// list.
        /// </summary>
        private List<String> _rewardList;
        public Transform rewardContainer;
        public GameObject spinContainer;
        /// <summary>
        /// Tween now driving the wheel. getNewTween disables it and replaces it with a freshly
        /// added component each time the target angle changes.
        /// </summary>
        private TweenRotation curRotationTween;
        /// <summary>
        /// Set from the start of a spin until onFinishReward runs or the reward request fails.
        /// startSpin and closeWindow both return early while it is set.
        /// </summary>
        private Boolean isPlaying;

        public AnimationCurve StartAnimationCurve;

        /// <summary>
        /// Degrees of free spin. 1800 is five full turns, added on top of the slice angle so the
        /// wheel turns several times before it stops.
        /// </summary>
        private const int Interval = 1800;
        /// <summary>
        /// Wheel angle at the last tick sound, compared in Update.
        /// </summary>
        private Single _lastRotationZ;

        public GameObject closeButton;

        /// <summary>
        /// Taken from the opener's context data and called in closeWindow with _gameReward, which
        /// is still null if no spin has finished.
        /// </summary>
        public Action<BigReward> _doWhenGetDailyBonus;

        private BigReward _gameReward;

        protected override void SetWindowId()
        {
            this.ID = WindowID.WindowID_Cash_Spin;
        }

        protected override void InitWindowCoreData()
        {
            base.InitWindowCoreData();
            this.windowData.windowType = UIWindowType.PopUp;
            this.windowData.showMode = UIWindowShowMode.DoNothing;
            this.windowData.navigationMode = UIWindowNavigationMode.IgnoreNavigation;
            this.windowData.colliderMode = UIWindowColliderMode.WithBg;
        }

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            this.InitWindowCoreData();
        }

        public override void ShowWindow(BaseWindowContextData contextData = null)
        {
            base.ShowWindow(contextData);
            DataMapToCashSpin dataMapToCashSpin = contextData as DataMapToCashSpin;
            if (dataMapToCashSpin != null)
            {
                // When the opener says no more games are left, the close button is hidden; a
                // failed reward request shows it again.
                this.closeButton.SetActive(!dataMapToCashSpin.noMoreGame);
                this._doWhenGetDailyBonus = dataMapToCashSpin.doWhenCashSpinClosed;
            }

            BigRewardConfig rewardConfig = GameManager.getInstance().BigRewardConfig;
            this.initView(rewardConfig);
        }

        private void initView(BigRewardConfig rewardConfig)
        {
            this._rewardList = rewardConfig.reward_list;
            // Each reward gets its own instance of the item prefab, and its sprite is chosen by
            // reward type.
            for (int i = 0; i < this._rewardList.Count; i++)
            {
                GameObject rewardItem =
                    Instantiate(Resources.Load<GameObject>("Prefabs/BigRewardItem"), this.rewardContainer);
                BigRewardItem bigRewardItem = rewardItem.GetComponent<BigRewardItem>();
                bigRewardItem.UiSprite.spriteName = ResUtils.getCashSpinSpriteByType(this._rewardList[i]);
                // The angle comes from the item's index and the list length, so onGameReward can
                // use the same helper to aim the wheel at item i.
                rewardItem.transform.localEulerAngles = new Vector3(0, 0,
                    NumberUtils.getClockwiseAngles(i, this._rewardList.Count));
            }
        }


        public void startSpin()
        {
            if (this.isPlaying)
            {
                return;
            }

            // A spin needs CollectedStar to reach MaxStarCount. Otherwise the Get More window
            // opens with closeWindow as its action, so dismissing it also closes this wheel.
            if (GameManager.getInstance().CollectedStar < GameManager.getInstance().MaxStarCount)
            {
                DataGetMoreInfo dataGetMoreInfo = new DataGetMoreInfo
                {
                    action = this.closeWindow
                };
                UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Get_More, new ShowWindowData
                {
                    contextData = dataGetMoreInfo
                });
                return;
            }

            // Set before the request goes out, so a second press while the response is pending is
            // ignored.
            this.isPlaying = true;
            // The reward request and the free spin start together, and the wheel keeps turning
            // while the response is awaited.
            Gift3Bridge.Instance.getBigReward(this.onGameReward);
            // The first spin adds the tween directly. Later spins go through getNewTween so they
            // start from the wheel's current angle.
            if (null == this.curRotationTween)
            {
                this.curRotationTween = this.spinContainer.AddComponent<TweenRotation>();
                // A negative z target turns the wheel clockwise, matching the clockwise slice
                // angles.
                this.curRotationTween.to = new Vector3(0, 0, -Interval);
                this.curRotationTween.duration = 5;
                this.curRotationTween.style = UITweener.Style.Once;
                this.curRotationTween.animationCurve = this.StartAnimationCurve;
                this.curRotationTween.enabled = true;
            }
            else
            {
                TweenRotation tweenRotationStart = this.getNewTween(-Interval, 5);
                tweenRotationStart.Play(true);
            }
        }

        /// <summary>
        /// Adds a new TweenRotation on every call instead of reusing one. The curve is copied from
        /// the TweenRotation that GetComponent returns, so later tweens keep the easing of the
        /// first.
        /// </summary>
        private TweenRotation getNewTween(Single rotate, Int32 duration)
        {
            TweenRotation lastTween = this.spinContainer.GetComponent<TweenRotation>();

            TweenRotation tweenRotation = this.spinContainer.AddComponent<TweenRotation>();
            // The running tween stops, and the new one starts from the current angle so it takes
            // over without a jump.
            this.curRotationTween.enabled = false;
            this.curRotationTween = tweenRotation;
            tweenRotation.from = new Vector3(0, 0, this.spinContainer.transform.localEulerAngles.z);
            tweenRotation.to = new Vector3(0, 0, rotate);
            tweenRotation.duration = duration;
            tweenRotation.animationCurve = lastTween.animationCurve;
            return tweenRotation;
        }

        private void onGameReward(PlatformResponse response)
        {
            // A nonzero meta code means failure. The flag is cleared so the wheel can be closed or
            // spun again, and the close button is shown even if the opener hid it.
            if (response.meta.code != 0)
            {
                this.isPlaying = false;
                this.closeButton.SetActive(true);
                return;
            }

            BigReward bigReward = JsonMapper.ToObject<BigReward>(response.data);
            int index = this._rewardList.IndexOf(bigReward.big_reward);
            Single degree = NumberUtils.getClockwiseAngles(index, this._rewardList.Count);
            // The target is the slice angle plus 1800, negated. For example, if the helper returns
            // 90 for the winning index, the tween runs from the current angle to -1890.
            TweenRotation tweenRotation = this.getNewTween(-degree - Interval, 5);
            // EventDelegate calls onFinishReward by name with bigReward as its one parameter, so
            // renaming that method breaks this call.
            EventDelegate ed = new EventDelegate(this, "onFinishReward");
            ed.mParameters = new EventDelegate.Parameter[1];
            ed.mParameters[0] = new EventDelegate.Parameter(bigReward);

            tweenRotation.onFinished.Add(ed);
            tweenRotation.Play(true);
        }

        /// <summary>
        /// The flag is cleared before showReward because showReward ends in closeWindow, which
        /// would return early if a spin still seemed to be running.
        /// </summary>
        public void onFinishReward(BigReward bigReward)
        {
            this.isPlaying = false;

            this.showReward(bigReward);

            // Resets the star count, so the next spin needs the full count again.
            GameManager.getInstance().clearCollectedStard();
        }

        private void showReward(BigReward bigReward)
        {
            TrackCenter.Instance.OnPlayGame("CashSpin", 1, 1);
            String reward = bigReward.big_reward;
            this._gameReward = bigReward;
            // A numeric reward string is a coin amount. The reward popup opens after 0.8 s, and
            // the coins are added and the window closed only when the popup's callback runs. Any
            // other reward string closes the window at once.
            if (Int32.TryParse(reward, out Int32 coinsReward))
            {
                var ShowAdReq = new Bridge.Data.ShowAdRequest()
                {
                    reward_from = "Daily Bonus", reward_count = coinsReward, is_big_win = bigReward.is_big_win
                };

                StartCoroutine(DelayAction(0.8f, delegate
                {
                    CommonController.Instance.showReward(ShowAdReq, delegate
                    {
                        GameManager.getInstance().AddCoins(coinsReward);
                        this.closeWindow();
                    });
                }));
            }
            else
            {
                this.closeWindow();
            }
        }


        private void Update()
        {
            // localEulerAngles.z stays within 0 to 360, so crossing the wrap point also counts.
            // For example, a move from 350 to 5 gives a difference of 345, which plays a tick.
            if (Mathf.Abs(this.spinContainer.transform.localEulerAngles.z - this._lastRotationZ) >= 30)
            {
                AudioController.Instance.SoundPlay("spin_tick_sound", 1f);
                this._lastRotationZ = this.spinContainer.transform.localEulerAngles.z;
            }
        }

        /// <summary>
        /// Closes through the manager, then runs the opener's callback with the last reward, then
        /// destroys this game object.
        /// </summary>
        public void closeWindow()
        {
            if (this.isPlaying)
            {
                return;
            }

            UICenterMasterManager.Instance.CloseWindow(this.ID);

            if (this._doWhenGetDailyBonus != null)
            {
                this._doWhenGetDailyBonus(this._gameReward);
            }

            NGUITools.DestroyImmediate(this.gameObject);
        }
    }
}
