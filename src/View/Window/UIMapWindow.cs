/*
 * Drives the daily map screen: a row of mini-game entries, a player marker standing over the game
 * now in play, and the daily cash spin at the end. ShowWindow either builds the map from the day's
 * data through initMap, or, when returning from a game, passes the reward to
 * refreshUIWithGameReward. That method updates the stars; when a game's stars are full it flies
 * them toward DailySpin, then moves the player to the next game or forces the cash spin window.
 * isBusy blocks the back button from the moment a game is played until the map has settled.
 */
using System;
using System.Collections.Generic;
using BaseCore.Singleton;
using DG.Tweening;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Module;
using NorsaRia.Scripts.Module.Analysis;
using GiftCore;
using GiftCore.General;
using GiftCore.Offerwall;
using Module;
using Module.Game;
using Module.User;
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;
using View.Data;
using Config;
using Widget.Game;

namespace View.Window
{
    public class UIMapWindow : UIWindowBase {
        /// <summary>
        /// Game entries in map order. initMap pairs entry i with game_map[i], and advancing to the
        /// next game takes the next index in this list.
        /// </summary>
        public List<BaseGame> Games = new List<BaseGame>();
        private BaseGame playingGame;
        public Transform DailySpin;
        public Transform PlayerContainer;
        public GameObject CommonBarPrefab;
        private CommonBars CommonBars;
        /// <summary>
        /// Set when the current game is played. It clears once the reward has been applied and the
        /// player has settled, or when the cash spin window closes.
        /// </summary>
        private bool isBusy = false;

        /// <summary>
        /// Callback from the home window. It is called with true and the card-prize flag when the
        /// map closes after the cash spin.
        /// </summary>
        private Action<bool, bool> _doWhenCashSpinClosed;

        public override void InitWindowOnAwake() {
            InitWindowCoreData();
        }
        
        /// <summary>
        /// Ignored while busy, so the map cannot close in the middle of handling a game result.
        /// Otherwise it closes and destroys this window at once.
        /// </summary>
        public void OnBackButtonClicked() {
            if (isBusy) {
                return;
            }

            UICenterMasterManager.Instance.CloseWindow(ID);
            NGUITools.DestroyImmediate(gameObject);
        }

        // play game
        public Widget.JumpAnim PlayerJumpTween;

        /// <summary>
        /// Only a click on the game now in play starts it; clicks on other entries just dismiss a
        /// showing guide. For an AdEntry the result callback is set here. After a 0.5 second wait
        /// it either shows the coin animation and adds coins before refreshing, when the reward is
        /// positive, or refreshes straight away.
        /// </summary>
        public void onGameClick(BaseGame clickedGame) {
            if (playingGame == clickedGame) {
                if (playingGame is AdEntry) {
                    var adEntry = playingGame as AdEntry;
                    adEntry.action = (GameReward gameReward) => {
                        StartCoroutine(DelayAction(0.5f,
                            () => {
                                if (gameReward.reward > 0) {
                                    CommonBars.showRewardCoins(gameReward.reward, delegate {
                                        GameManager.getInstance().AddCoins(gameReward.reward);
                                        refreshUIWithGameReward(gameReward);
                                    });
                                }
                                else {
                                    refreshUIWithGameReward(gameReward);
                                }
                            }));
                    };
                }

                PlayerJumpTween.Pause();
                isBusy = true;
                playingGame.Play();
            }

            if (UIGuideWindow.CheckGuideIsShowing()) {
                UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Guide);
                UIGuideWindow.SetGuideIsShowState(false);
            }
        }

        /// <summary>
        /// The day's game list from initMap; refreshUIWithGameReward writes the next game into it.
        /// It stays null until initMap gets past the finished-day check.
        /// </summary>
        private List<GameInfo> _gameInfos;

        public override void ShowWindow(BaseWindowContextData contextData = null) {
            base.ShowWindow(contextData);

            // CommonBars is built only once per window instance, and its back button is wired to
            // OnBackButtonClicked.
            if (null == CommonBars) {
                GameObject commonBarGo =
                    UnityEngine.Object.Instantiate(CommonBarPrefab, transform) as GameObject;
                commonBarGo.GetComponent<UIPanel>().depth = 4; //在地图上 背景之上 人之下
                CommonBars = commonBarGo.GetComponent<CommonBars>();
                CommonBars.BackButton.doWhenButtonClick = OnBackButtonClicked;
            }

            // Start data from the home window builds the map. Reward data from a finished game
            // only updates it, which needs playingGame to have been set by an earlier initMap.
            if (contextData is StartDataHomeWindow) {
                StartDataHomeWindow startDataHomeWindow = contextData as StartDataHomeWindow;
                _doWhenCashSpinClosed = startDataHomeWindow.doWhenMapWindowClosed;
                initMap(startDataHomeWindow.DayInfo);
            }
            else if (contextData is DataGameRewardFromGame) {
                DataGameRewardFromGame dataGameRewardFromGame = contextData as DataGameRewardFromGame;
                refreshUIWithGameReward(dataGameRewardFromGame.GameRewardData);
            }

            // The spin guide opens after a one-second delay.
            if (UIGuideWindow.CheckNeedShowGuide(UIGuideWindow.GuideStep.Spin)) {
                StartCoroutine(
                    DelayAction(1f,
                        () => {
                            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Guide, new ShowWindowData()
                            {
                                contextData = new DataGuideStep()
                                {
                                    GuideStep = UIGuideWindow.GuideStep.Spin
                                }
                            });
                        }));
            }

            TriggerOfferwallBox triggerOfferwallBox =
                GameManager.getInstance().RemoteConfig.misc_config.trigger_offerwall_box;
            // The offerwall opens at most once per stored flag. It needs the trigger in remote
            // config, a tracked day that has reached game_day, and a PlayerPrefs flag not yet set
            // to 1; the flag is then set.
            if (triggerOfferwallBox != null && TrackCenter.Instance.CurrentDay >= triggerOfferwallBox.game_day
                                            && PlayerPrefs.GetInt(PlayerPrefsConstant.HAS_SHOW_OFERRWALL) != 1) {
                OfferWallManager.Instance.ShowOfferWallByName(triggerOfferwallBox.offerwall_action);
                PlayerPrefs.SetInt(PlayerPrefsConstant.HAS_SHOW_OFERRWALL, 1);
                AppUnityBridge.Instance.OnEvent("home_chest_click", "map_fyber_qztc", "map_fyber_qztc");
            }
        }

        /// <summary>
        /// Applies a game's reward to the current entry. A null reward, or one that leaves stars
        /// below star_count, just clears isBusy and restarts the jump. A full star count ends the
        /// game and runs the fly animation, and isBusy stays set until that follow-up work is done.
        /// </summary>
        private void refreshUIWithGameReward(GameReward gameRewardData) {
            if (gameRewardData != null) {
                GameInfo curGameInfo = playingGame.getCurGameInfo();
                curGameInfo.collected_star = gameRewardData.collected_star;
                playingGame.RefreshUI();
                FixPlayerPosition(curGameInfo);
                if (curGameInfo.collected_star >= curGameInfo.star_count) {
                    playingGame.End();
                    // The stars fly to a point 35 right and 35 down from DailySpin, given relative
                    // to the game's own position.
                    playingGame.GetRotateStars().fly(
                        DailySpin.localPosition + new Vector3(35, -35) - playingGame.transform.localPosition,
                        () => {
                            if (UIGuideWindow.CheckNeedShowGuide(UIGuideWindow.GuideStep.CashSpin)) {
                                UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Guide,
                                    new ShowWindowData()
                                    {
                                        contextData = new DataGuideStep()
                                        {
                                            GuideStep = UIGuideWindow.GuideStep.CashSpin
                                        }
                                    });
                            }


                            // When the day has no next game, an ad is shown and the cash spin is
                            // forced. isBusy is then cleared only by the cash spin's close
                            // callback.
                            if (gameRewardData.no_more_next_game) {
                                //赢了游戏,但是没游戏了, 强制广告跑到底池Spin
                                GiftAdsShowManager.Instance.ShowAdAfterCollectingStars("Map", null);
                                force2ShowDailyBonus();
                            }
                            else {
                                // The finished game stops being the playing one. The server's
                                // next_game takes the following slot in _gameInfos, but only when
                                // such a slot exists.
                                curGameInfo.is_playing = false;
                                NextGameInfo nextGameInfo = gameRewardData.next_game;
                                if (_gameInfos != null) {
                                    int playingIndex = _gameInfos.IndexOf(curGameInfo);
                                    if (_gameInfos.Count > playingIndex + 1) {
                                        nextGameInfo.is_playing = true;
                                        _gameInfos[playingIndex + 1] = nextGameInfo;
                                    }
                                }

                                // The next map entry becomes the playing game, so Games must hold
                                // an entry after the current one whenever no_more_next_game is
                                // false.
                                int index = Games.IndexOf(playingGame);
                                //上一个挺赢 这个还再抖动
                                playingGame = Games[index + 1];
                                playingGame.Active();
                                playingGame.setGameInfo(nextGameInfo);
                                playingGame.RefreshUI();
                                Vector3 newGamePosition = playingGame.transform.localPosition;
                                StartCoroutine(DelayAction(1f,
                                    () => { GiftAdsShowManager.Instance.ShowAdAfterCollectingStars("Map", null); }));
                                // The player moves over 2 seconds to stand at wheel height above
                                // the new game. Only then is isBusy cleared and the jump
                                // restarted.
                                PlayerContainer.DOLocalMove(
                                        new Vector3(newGamePosition.x, newGamePosition.y + GameEntry.WHEEL_HEIGTH),
                                        2f)
                                    .OnComplete(delegate {
                                        isBusy = false;
                                        PlayerJumpTween.Restart();
                                    });
                            } // end else
                        });
                }
                else {
                    isBusy = false;
                    PlayerJumpTween.Restart();
                }
            }
            else {
                isBusy = false;
                PlayerJumpTween.Restart();
            }
        }

        /// <summary>
        /// Opens the cash spin window in no-more-game mode. Its close callback clears isBusy. With
        /// a null BigReward the map stays open; otherwise the map closes, reports to the home
        /// callback and destroys itself.
        /// </summary>
        private void force2ShowDailyBonus() {
            DataMapToCashSpin dataMapToCashSpin = new DataMapToCashSpin() {
                noMoreGame = true,
                doWhenCashSpinClosed = (BigReward BigReward) => {
                    isBusy = false;
                    if (BigReward == null) {
                        return;
                    }

                    int bigRewardNumber;
                    // The flag is true for a card prize (big_reward is not a whole number of coins); the
                    // caller that opened the map then asks for the wallet again.
                    bool shouldSetToken2AdjustCustomEvent =
                        !Int32.TryParse(BigReward.big_reward, out bigRewardNumber);
                    UICenterMasterManager.Instance.CloseWindow(ID);
                    if (_doWhenCashSpinClosed != null) {
                        _doWhenCashSpinClosed(true, shouldSetToken2AdjustCustomEvent);
                    }

                    NGUITools.DestroyImmediate(gameObject);
                }
            };
            ShowWindowData showWindowData = new ShowWindowData()
            {
                contextData = dataMapToCashSpin
            };
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Cash_Spin, showWindowData);
        }

        /// <summary>
        /// Sets up the map from the day's data. A day whose stars are all collected but whose big
        /// reward is not goes straight to the cash spin, with DailyBonusStars set to
        /// collected_star.
        /// </summary>
        private void initMap(DayInfo dayInfo) {
            // 如果直接完成  强制进入底池
            if (dayInfo.collected_star >= dayInfo.star_count && !dayInfo.big_reward_collected) {
                force2ShowDailyBonus();
                GameManager.getInstance().DailyBonusStars = dayInfo.collected_star;
                return;
            }

            _gameInfos = dayInfo.game_map;
            // If the number of entries differs from game_map, nothing is set up and playingGame
            // keeps its old value.
            if (Games.Count != _gameInfos.Count) {
                //log 场景资源没有加载完 网络已经返回数据
                return;
            }

            // The first game marked is_playing becomes current. Every earlier game is ended and
            // its star_count added to DailyBonusStars. For example, star counts 3, 4, 5 with index
            // 2 playing end games 0 and 1 and set DailyBonusStars to 7. If no game is playing,
            // nothing changes.
            for (int i = 0; i < _gameInfos.Count; i++) {
                GameInfo gameInfo = _gameInfos[i];
                if (gameInfo.is_playing) {
                    int dailyBonusStars = 0;
                    for (int j = 0; j < i; j++) {
                        BaseGame baseGame = Games[j];
                        baseGame.End();
                        dailyBonusStars += _gameInfos[j].star_count;
                    }

                    GameManager.getInstance().DailyBonusStars = dailyBonusStars;

                    playingGame = Games[i];
                    playingGame.Active();
                    playingGame.setGameInfo(gameInfo);
                    playingGame.RefreshUI();
                    FixPlayerPosition(gameInfo);
                    break;
                }
            }
        }

        /// <summary>
        /// Places the player above the current game at wheel height, raised by STAR_HEIGHT once at
        /// least one star is collected. With 0 stars the y is game y + WHEEL_HEIGTH; with 1 star it
        /// is game y + WHEEL_HEIGTH + STAR_HEIGHT.
        /// </summary>
        private void FixPlayerPosition(GameInfo gameInfo) {
            Vector3 playingGameLocalPosition = playingGame.transform.localPosition;
            if (gameInfo.collected_star > 0) {
                PlayerContainer.localPosition = new Vector3(playingGameLocalPosition.x,
                    playingGameLocalPosition.y + GameEntry.WHEEL_HEIGTH + GameEntry.STAR_HEIGHT);
            }
            else {
                PlayerContainer.localPosition = new Vector3(playingGameLocalPosition.x,
                    playingGameLocalPosition.y + GameEntry.WHEEL_HEIGTH);
            }
        }

        protected override void SetWindowId() {
            ID = WindowID.WindowID_Map;
        }

        /// <summary>
        /// Back navigation leads to the home window, and the map hides other windows when shown.
        /// </summary>
        protected override void InitWindowCoreData() {
            base.InitWindowCoreData();
            preWindowID = WindowID.WindowID_Home;
            windowData.showMode = UIWindowShowMode.HideOtherWindow;
            windowData.navigationMode = UIWindowNavigationMode.NormalNavigation;
        }
    }
}
