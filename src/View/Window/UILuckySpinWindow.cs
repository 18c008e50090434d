/*
 * Runs one level of the lucky-spin wheel game. It builds the wheel's reward slots from the
 * comma-separated reward list in the config. On a start click it sends a play request, and the
 * wheel already starts turning five times while the answer is pending. When the server answers,
 * the wheel is re-aimed from its current angle to the slot holding the returned reward, and the
 * reward is shown once that tween finishes; a failed answer rolls back the star added on click.
 * Each later spin adds a fresh TweenRotation to the spin container and disables the previous one,
 * while Update plays a tick sound as the wheel turns.
 */
using System;
using System.Collections.Generic;
using BaseCore.Singleton;
using Bridge.Data;
using DG.Tweening;
using NorsaRia.Scripts.Bridge;
using GiftCore;
using LitJson;
using Module.Game;
using UIFrameWork;
using UnityEngine;
using Object = UnityEngine.Object;

namespace View.Window
{
    public class UILuckySpinWindow : UIBaseGameWindow {
        private GameObject rewardContainer;
        private GameObject spinContainer;
        private GameObject startButton;
        private TweenRotation curRotationTween;
        /// <summary>
        /// Rewards in config order. A slot's index here is also its index for getClockwiseAngles,
        /// which is how onGameReward finds where a prize sits on the wheel.
        /// </summary>
        private List<int> rewardInts = new List<int>();
        public AnimationCurve StartAnimationCurve;
        private Widget.RotateStars starsBar;
        private const int Interval = 30 * 60;
        /// <summary>
        /// Z angle at the last tick sound, compared against the current angle in Update.
        /// </summary>
        private float _lastRotationZ;

        private Sequence _StartBtnPunchAnim;

        protected override void SetWindowId() {
            ID = WindowID.WindowID_Game_LuckySpin;
        }

        public override void InitWindowOnAwake() {
            InitWindowCoreData();
        }

        protected override void InitWindowCoreData() {
            base.InitWindowCoreData();
            preWindowID = WindowID.WindowID_Map;
            windowData.showMode = UIWindowShowMode.HideOtherWindow;
            windowData.navigationMode = UIWindowNavigationMode.NormalNavigation;
        }

        public override void initView(Module.GameInfo gameInfo) {
            base.initView(gameInfo);
            _GameInfo = gameInfo;
            var rewardString = gameInfo.game_config.reward_list;
            var ints = rewardString.Split(',');
            int total = ints.Length;
            // Each entry must parse as an int or int.Parse throws. Slot i is rotated by
            // getClockwiseAngles(i, total), the same call onGameReward uses to aim at it.
            for (int i = 0; i < total; i++) {
                int reward = int.Parse(ints[i]);
                rewardInts.Add(reward);
                GameObject item = Object.Instantiate(Resources.Load<GameObject>("Prefabs/CoinsNumber")) as GameObject;
                item.GetComponent<Widget.CoinsNumber>().reward = reward;
                item.transform.SetParent(rewardContainer.transform, false);
                item.transform.localEulerAngles = new Vector3(0, 0, GiftUtils.NumberUtils.getClockwiseAngles(i, total));
            }

            int starProgress = gameInfo.collected_star;
            starsBar.initFixedStars(starProgress);
        }

        protected override void LoadUiByLevel(int gameInfoGameLevel) {
            var prefabAsset = Resources.Load<GameObject>("Prefabs/LuckySpinLevel" + gameInfoGameLevel);
            Object.Instantiate(prefabAsset, gameObject.transform);
            var go = GameUIUtils.CollectAllGameObjects(gameObject);
            rewardContainer = go["RewardItems"];
            spinContainer = go["SpinContent"];
            startButton = go["StartBtn"];
            starsBar = go["CurvedStarBar"].GetComponent<Widget.RotateStars>();
            // The punch animation is built from the start button's resting y and its sprite
            // height. startSpin pauses it, and it restarts after a failed request or a finished
            // spin.
            _StartBtnPunchAnim = GiftUtils.AnimationUtils.GetBtnPunchAnim(startButton.transform,
                startButton.transform.localPosition.y, -startButton.GetComponent<UISprite>().height);
        }

        protected override void InitInStart() {
            base.InitInStart();

            UIEventListener.Get(startButton).onClick = startSpin;
        }

        private void startSpin(GameObject o) {
            if (isPlaying) {
                return;
            }

            isPlaying = true;
            // The star is added before the server answers; onGameReward subtracts it again if the
            // request fails.
            starsBar.Add();
            if (_StartBtnPunchAnim != null) {
                _StartBtnPunchAnim.Pause();
            }

            var gameReward = new PlayGameRequest {game_id = _GameInfo.game_id, game_level = _GameInfo.game_level};
            Gift3Bridge.Instance.PlayGame(gameReward, onGameReward);
            // On the first spin the tween turns to -1800 degrees (five clockwise turns) over 5
            // seconds using StartAnimationCurve. Later spins go through getNewTween so they start
            // from wherever the wheel stopped.
            if (null == curRotationTween) {
                curRotationTween = spinContainer.AddComponent<TweenRotation>();

                curRotationTween.to = new Vector3(0, 0, -360 * 5);
                curRotationTween.duration = 5;
                curRotationTween.style = UITweener.Style.Once;
                curRotationTween.animationCurve = StartAnimationCurve;
                curRotationTween.enabled = true;
            }
            else {
                var currentTween = getNewTween(-360 * 5, 5);
                currentTween.Play();
            }
        }

        /// <summary>
        /// Adds a new TweenRotation that runs from the wheel's present z angle to rotate degrees
        /// over duration seconds. It becomes the current tween and is returned unstarted, so
        /// callers can attach finish handlers before calling Play.
        /// </summary>
        private TweenRotation getNewTween(float rotate, int duration) {
            // GetComponent returns a TweenRotation already on the container. Only its curve is
            // copied, and its transform supplies the wheel's current z angle as the new start.
            var curTween = spinContainer.GetComponent<TweenRotation>();
            var currentTween = spinContainer.AddComponent<TweenRotation>();
            // The running tween stops, so only the new one turns the wheel.
            curRotationTween.enabled = false;
            curRotationTween = currentTween;
            currentTween.from = new Vector3(0, 0, curTween.transform.localEulerAngles.z);
            currentTween.to = new Vector3(0, 0, rotate);
            currentTween.duration = duration;
            currentTween.animationCurve = curTween.animationCurve;
            return currentTween;
        }

        private void onGameReward(PlatformResponse response) {
            // A non-zero code undoes startSpin: the star is taken back, isPlaying clears so the
            // button works again, and the punch animation resumes.
            if (response.meta.code != 0) {
                starsBar.Subtract();
                isPlaying = false;
                if (_StartBtnPunchAnim != null) {
                    _StartBtnPunchAnim.Restart();
                }
                return;
            }

            GameReward gameReward = JsonMapper.ToObject<GameReward>(response.data);
            curGameReward = gameReward;
            int index = rewardInts.IndexOf(gameReward.reward);
            // The wheel ends at minus the slot's angle, so the slot drawn at
            // getClockwiseAngles(index, count) turns back to the zero position; the extra -1800
            // adds five more full turns.
            var angle = GiftUtils.NumberUtils.getClockwiseAngles(index, rewardInts.Count);
            //判断相对位置，再加过去
            var currentTween = getNewTween(-angle - 360 * 5, 5);
            // NGUI's EventDelegate finds the handler by this name string, so renaming
            // onFinishReward breaks the call without any compile error.
            var eventDelegate =
                new EventDelegate(this, "onFinishReward") {
                    mParameters = new EventDelegate.Parameter[1]
                };
            eventDelegate.mParameters[0] = new EventDelegate.Parameter(gameReward);
            currentTween.onFinished.Add(eventDelegate);
            currentTween.Play();
        }

        /// <summary>
        /// Called through the EventDelegate when the aiming tween ends. The gameReward argument is
        /// not read here; showReward works from curGameReward, which onGameReward set.
        /// </summary>
        public void onFinishReward(GameReward gameReward) {
            if (_StartBtnPunchAnim != null) {
                _StartBtnPunchAnim.Restart();
            }

            showReward("Lucky Spin");
        }

        private void Update() {
            if (spinContainer != null) {
                // localEulerAngles.z stays within 0 to 360, so each change of 30 degrees or more
                // since the last tick sounds once. For example, starting from 0 it ticks near 30,
                // then near 60. Wrapping from near 360 back to a small angle also counts as a
                // large jump and ticks.
                if (Mathf.Abs(spinContainer.transform.localEulerAngles.z - _lastRotationZ) >= 30) {
                    AudioController.Instance.SoundPlay("spin_tick_sound");
                    _lastRotationZ = spinContainer.transform.localEulerAngles.z;
                }
            }
        }
    }
}
