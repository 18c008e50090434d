/*
 * Runs a three-reel slot game window. LoadUiByLevel instantiates the level prefab and finds the
 * start button, star bar and reels by child name. initView parses the comma-separated reward list
 * and sets the fixed stars. Both depend on LoadUiByLevel having run first. A start click locks
 * play, spins every reel, adds a star and sends a play request. onGameReward turns the reply into
 * one stop index per reel, and stopSlot stops the reels one after another, with the end callback
 * tied to the last reel.
 */
namespace View.Window {
    using System;
    using System.Collections.Generic;
    using BaseCore.Singleton;
    using NorsaRia.Scripts.Bridge;
    using UnityEngine;

    public class UISlotWindow : UIBaseGameWindow {
        private Widget.SlotLine[] SlotLines;
        /// <summary>
        /// Reward values in the order given by reward_list; a reward's position in this list is the
        /// symbol index the reels stop on.
        /// </summary>
        private List<int> rewardInts;

        private GameObject startButton;
        private Widget.RotateStars starsBar;
        #region  压缩动画
        /// <summary>
        /// Created in LoadUiByLevel; startGame pauses it while the reels spin, and the end
        /// callbacks in onGameReward restart it.
        /// </summary>
        private DG.Tweening.Sequence _StartBtnPunchAnim;

        #endregion

        protected override void SetWindowId() {
            ID = UIFrameWork.WindowID.WindowID_Game_Slot;
        }

        public override void InitWindowOnAwake() {
            InitWindowCoreData();
        }

        protected override void InitInStart() {
            base.InitInStart();
            // startButton is only set in LoadUiByLevel, so the level prefab must be loaded before
            // this runs.
            UIEventListener.Get(startButton).onClick = startGame;
        }

        public override void initView(Module.GameInfo gameInfo) {
            base.initView(gameInfo);
            _GameInfo = gameInfo;
            var rewardList = gameInfo.game_config.reward_list;
            rewardInts = new List<int>();
            // Every entry must parse as an integer, or int.Parse throws. For example "10,20,50"
            // gives [10, 20, 50].
            var lines = rewardList.Split(',');
            foreach (var line in lines) {
                var rewardInt = int.Parse(line);
                rewardInts.Add(rewardInt);
            }

            var currentStar = gameInfo.collected_star;
            starsBar.initFixedStars(currentStar);
        }

        protected override void LoadUiByLevel(int gameInfoGameLevel) {
            var prefab = Resources.Load<GameObject>("Prefabs/SlotLevel" + gameInfoGameLevel);
            Instantiate(prefab, gameObject.transform);
            var gameObjects = GameUIUtils.CollectAllGameObjects(gameObject);
            startButton = gameObjects["StartBtn"];
            // Built once for each level load and reused for every round, since startGame and
            // onGameReward only pause and restart it.
            _StartBtnPunchAnim = GiftUtils.AnimationUtils.GetBtnPunchAnim(startButton.transform, startButton.transform.localPosition.y, -startButton.GetComponent<UISprite>().height);
            starsBar = gameObjects["CurvedStarBar"].GetComponent<Widget.RotateStars>();
            // The three reels are found as children named Line0, Line1 and Line2. The count must
            // match the three stop indices built in onGameReward and the k == 2 check in stopSlot.
            SlotLines = new Widget.SlotLine[3];
            for (var i = 0; i < 3; i++)
                SlotLines[i] = gameObjects["Line" + i].GetComponent<Widget.SlotLine>();
        }

        protected override void InitWindowCoreData() {
            base.InitWindowCoreData();
            preWindowID = UIFrameWork.WindowID.WindowID_Map;
            windowData.showMode = UIFrameWork.UIWindowShowMode.HideOtherWindow;
            windowData.navigationMode = UIFrameWork.UIWindowNavigationMode.NormalNavigation;
        }


        public void startGame(GameObject o) {
            // A click while a round is running is ignored; the failure branch of onGameReward
            // clears the flag.
            if (isPlaying)
                return;

            isPlaying = true;
            _StartBtnPunchAnim?.Pause();
            foreach (var slotLine in SlotLines)
                slotLine.startSlot();

            starsBar.Add();

            var param = new Bridge.Data.PlayGameRequest {
                game_id = _GameInfo.game_id,
                game_level = _GameInfo.game_level
            };
            Gift3Bridge.Instance.PlayGame(param, onGameReward);
        }

        private void onGameReward(GiftCore.PlatformResponse platformResponse) {
            // On failure the star added in startGame is taken back and play is unlocked. The reels
            // started in startGame stop on three different symbols, as with no reward.
            if (platformResponse.meta.code != 0) {
                starsBar.Subtract();
                isPlaying = false;
                stopSlot(new[] {1, 2, 3}, () => _StartBtnPunchAnim?.Restart());
            } else {
                var gameReward = LitJson.JsonMapper.ToObject<Module.Game.GameReward>(platformResponse.data);
                curGameReward = gameReward;
                // A reward of 0 or less is a loss and stops the reels on 1, 2 and 3. Any other
                // reward stops all three reels on that value's index in rewardInts. With
                // rewardInts [10, 20, 50] and reward 20, every reel stops on index 1.
                var rewardIndex = gameReward.reward;
                var rewardsIndex = new int[3];
                if (rewardIndex <= 0) {
                    rewardsIndex[0] = 1;
                    rewardsIndex[1] = 2;
                    rewardsIndex[2] = 3;
                } else
                    rewardsIndex[0] = rewardsIndex[1] = rewardsIndex[2] = rewardInts.IndexOf(rewardIndex);

                stopSlot(rewardsIndex, () => {
                    showReward("Slot");
                    _StartBtnPunchAnim?.Restart();
                });
            }
        }

        public void stopSlot(int[] rewardsIndex, Action gameEnd) {
            // Reel i stops after 0.8 * i seconds, which gives 0, 0.8 and 1.6 s for three reels.
            for (var i = 0; i < SlotLines.Length; i++) {
                var slotLine = SlotLines[i];
                // Copies i so that each delayed lambda keeps its own index. Without the copy,
                // every lambda would read the shared loop variable after the loop had ended.
                var k = i;
                StartCoroutine(DelayAction(0.8f * i, () => {
                    // Only the reel at index 2 receives gameEnd, so the end callback runs once,
                    // when the last reel stops.
                    slotLine.stop(rewardsIndex[k], k == 2 ? gameEnd : null);
                }));
            }
        }
    }
}
