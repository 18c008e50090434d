/*
 * Main screen. Start loads remote config and user info from the account bridge, requests
 * game-center and wallet data, starts the music by preference and may show a rate prompt. Each
 * game-center response rebuilds the day table, with cards for the current or cooling-down day, the
 * next day and later days. When the current day reports no more games, unlockNewDay slides its
 * card away while fetching fresh data. _removedLastDay and _newDayUnlockedResponse make the
 * rebuild wait until both the animation and the response are done, whichever comes last. While
 * enabled, the window also listens for box rewards, and on show it may open the Start guide step.
 */
using System;
using System.Collections;
using BaseCore.Singleton;
using Bridge.Data;
using DG.Tweening;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using NorsaRia.Scripts.Module.Analysis;
using NorsaRia.Scripts.Module.BonusChest;
using GiftCore;
using GiftCore.General;
using LitJson;
using Module;
using Module.User;
using Module.Wallet;
using NotificationCenter;
using UnityEngine;
using DayInfo = Module.DayInfo;
using UIFrameWork;
using UIFrameWork.Model;
using View.Data;
using View.Holder;

namespace View.Window
{
    public class UIHomeWindow : UIWindowBase
    {
        public UITable DayTable;
        /// <summary>
        /// Game-center response from unlockNewDay, held until the old card's slide-out finishes.
        /// </summary>
        private PlatformResponse _newDayUnlockedResponse;
        /// <summary>
        /// Set when the slide-out finishes, so onNewDayUnlocked knows it can rebuild at once.
        /// </summary>
        private Boolean _removedLastDay;

        /// <summary>
        /// Notification id for box rewards. The listener is added in OnEnable and removed in
        /// OnDisable, so only an enabled window reacts.
        /// </summary>
        public const Int32 EVENT_BOX_REWARD = 0x2766;
        public GameObject CommonBarPrefab;
        private CommonBars _commonBars;

        private void OnEnable()
        {
            Singleton<NotificationController>.Instance.AddNotificationListener(EVENT_BOX_REWARD, OnBoxReward);
        }

        private void OnBoxReward(Notification notification)
        {
            // param[0] is cast to BonusChestInfo.
            BonusChestInfo bonusChestInfo = (BonusChestInfo) notification.param[0];
            // Shows the reward popup, then the coin-bar animation; the coins are added only when
            // that animation's callback runs.
            CommonController.Instance.showReward(new ShowAdRequest()
            {
                reward_count = bonusChestInfo.reward,
                is_big_win = true,
                reward_from = "HomeBox"
            }, () =>
            {
                _commonBars.showRewardCoins(bonusChestInfo.reward, () =>
                {
                    GameManager.getInstance().AddCoins(bonusChestInfo.reward);
                });
            });
        }

        private void OnDisable()
        {
            Singleton<NotificationController>.Instance.RemoveEventListener(EVENT_BOX_REWARD, OnBoxReward);
        }

        private void Start()
        {
            // The bridge returns JSON strings, which are mapped into the game manager before any
            // request uses them.
            GameManager.getInstance().RemoteConfig =
                JsonMapper.ToObject<RemoteConfig>(MonoSingleton<GiftAccountBridge>.Instance.RemoteConfig());
            GameManager.getInstance().UserInfo =
                JsonMapper.ToObject<UserInfo>(MonoSingleton<GiftAccountBridge>.Instance.UserInfo());
            Gift3Bridge.Instance.RefreshGameCenter(this.onGameCenterData);
            Gift3Bridge.Instance.RefreshWalletStatus(this.onWalletStatusResponse);


            TrackCenter.Instance.OnG3GameStart();

            // Music plays unless the pref exists and is not 1, so a first run with no key starts
            // the music.
            if (PlayerPrefs.HasKey("open_bgm"))
            {
                if (PlayerPrefs.GetInt("open_bgm") == 1)
                {
                    AudioController.Instance.BGMPlay("BGM");
                }
            }
            else
            {
                AudioController.Instance.BGMPlay("BGM");
            }

            // The rate prompt appears once: only when the remote switch is on, it has not been
            // shown before and HAS_CLAIM is 1.
            if (GameManager.getInstance().RemoteConfig.switchers_config.need_show_rate_us &&
                PlayerPrefs.GetInt(Config.PlayerPrefsConstant.HAS_RATE_US) != 1 &&
                PlayerPrefs.GetInt(Config.PlayerPrefsConstant.HAS_CLAIM) == 1)
            {
                AppUnityBridge.Instance._ShowRateUs();
                PlayerPrefs.SetInt(Config.PlayerPrefsConstant.HAS_RATE_US, 1);
            }
            
            // Reset on every start of this window.
            PlayerPrefs.SetInt(Config.PlayerPrefsConstant.HAS_SHOW_OFERRWALL, 0);
        }

        private void onWalletStatusResponse(PlatformResponse platformResponse)
        {
            // A failed or empty response is ignored, leaving the earlier wallet data in place.
            if (platformResponse.meta.code != 0 ||
                string.IsNullOrEmpty(platformResponse.data))
            {
                return;
            }

            GameManager.getInstance().WalletData = JsonMapper.ToObject<WalletData>(platformResponse.data);
        }

        private void onGameCenterData(PlatformResponse platformResponse)
        {
            if (platformResponse.meta.code != 0 ||
                string.IsNullOrEmpty(platformResponse.data))
            {
                return;
            }

            // A response that arrives while the window is not shown is dropped.
            if (!this.isShown)
            {
                return;
            }

            GameCenterData gameCenterData = JsonMapper.ToObject<GameCenterData>(platformResponse.data);

            if (gameCenterData == null || gameCenterData.game_calendar == null)
            {
                return;
            }

            // All existing day cards are removed first, so the table shows only this response.
            while (this.DayTable.transform.childCount > 0)
            {
                NGUITools.Destroy(this.DayTable.transform.GetChild(0).gameObject);
            }

            // index holds the position of the chosen playing or cooling-down day and is -1 until
            // one is found. For example, statuses [playing, locked, locked] give CurrentDay, then
            // NextDay at i 1 and ThirdDay at i 2.
            int index = -1;
            for (int i = 0; i < gameCenterData.game_calendar.Count; i++)
            {
                DayInfo dayInfo = gameCenterData.game_calendar[i];
                if ("playing".Equals(dayInfo.status))
                {
                    GameObject currentDay =
                        Instantiate(Resources.Load<GameObject>("Prefabs/CurrentDay"), this.DayTable.transform);
                    CurrentDayViewHolder script = currentDay.GetComponent<CurrentDayViewHolder>();
                    script.dayInfo = dayInfo;
                    // Called when the map window closes. No more games starts the unlock
                    // animation, and a card reward refreshes the wallet.
                    script.doWhenMapWindowClosed = delegate(Boolean noMoreGame, Boolean isCardReward)
                    {
                        if (noMoreGame)
                        {
                            StartCoroutine(this.unlockNewDay(currentDay));
                        }

                        if (isCardReward)
                        {
                            Gift3Bridge.Instance.RefreshWalletStatus(this.onWalletStatusResponse);
                        }
                    };

                    index = i;
                    // The day chosen for the current card becomes the game manager's DayInfo.
                    GameManager.getInstance().DayInfo = dayInfo;
                }
                else if ("cooling_down".Equals(dayInfo.status) && index == -1)
                {
                    GameObject coolDownDay =
                        Instantiate(Resources.Load<GameObject>("Prefabs/CoolDownDay"), this.DayTable.transform);
                    CooldownDayViewHolder coolDownDayViewHolder = coolDownDay.GetComponent<CooldownDayViewHolder>();
                    coolDownDayViewHolder.dayInfo = dayInfo;
                    // When the countdown ends, game-center data is fetched again, which rebuilds
                    // the table.
                    coolDownDayViewHolder.doWhenCountFinish = delegate()
                    {
                        Gift3Bridge.Instance.RefreshGameCenter(this.onGameCenterData);
                    };
                    index = i;
                    GameManager.getInstance().DayInfo = dayInfo;
                }
                else if (i == index + 1)
                {
                    GameObject currentDay =
                        Instantiate(Resources.Load<GameObject>("Prefabs/NextDay"), this.DayTable.transform);
                    currentDay.GetComponent<OtherDayViewHolder>().dayInfo = dayInfo;
                }
                else if (i > index + 1)
                {
                    GameObject currentDay =
                        Instantiate(Resources.Load<GameObject>("Prefabs/ThirdDay"), this.DayTable.transform);
                    currentDay.GetComponent<OtherDayViewHolder>().dayInfo = dayInfo;
                }

                this.DayTable.Reposition();
            }

            // Both handshake values are reset after a rebuild so the next unlock starts clean.
            this._removedLastDay = false;
            this._newDayUnlockedResponse = null;
        }

        /// <summary>
        /// Waits 0.4 s, shows the finished tag, waits 0.4 s more, then slides the card 640 left
        /// over 1 s. The request goes out right after the slide starts, so its response can arrive
        /// before or after the slide ends.
        /// </summary>
        private IEnumerator unlockNewDay(GameObject currentDay)
        {
            yield return new WaitForSeconds(0.4f);
            currentDay.GetComponent<CurrentDayViewHolder>().ShowFinishedTag();
            yield return new WaitForSeconds(0.4f);

            currentDay.transform.DOLocalMoveX(-640, 1).OnComplete(() =>
            {
                // Set before the check, so a response arriving later rebuilds through
                // onNewDayUnlocked instead.
                this._removedLastDay = true;
                NGUITools.DestroyImmediate(currentDay);
                if (this._newDayUnlockedResponse != null)
                {
                    this.onGameCenterData(this._newDayUnlockedResponse);
                }
            });
            Gift3Bridge.Instance.RefreshGameCenter(this.onNewDayUnlocked);
        }

        protected override void SetWindowId()
        {
            this.ID = WindowID.WindowID_Home;
        }

        protected override void InitWindowCoreData()
        {
            base.InitWindowCoreData();
            // The home window clears navigation history when shown.
            this.windowData.forceClearNavigation = true;
            this.windowData.navigationMode = UIWindowNavigationMode.NormalNavigation;
        }

        private void onNewDayUnlocked(PlatformResponse platformResponse)
        {
            // Always stored; the rebuild runs here only if the card is already gone, and otherwise
            // the slide's OnComplete runs it.
            this._newDayUnlockedResponse = platformResponse;
            if (this._removedLastDay)
            {
                this.onGameCenterData(this._newDayUnlockedResponse);
            }
        }

        public override void ShowWindow(BaseWindowContextData contextData = null)
        {
            base.ShowWindow(contextData);

            // The common bars are created once, placed at depth 7, and shown without a back
            // button.
            if (null == this._commonBars)
            {
                GameObject commonBars = Instantiate(this.CommonBarPrefab, this.transform);
                commonBars.GetComponent<UIPanel>().depth = 7;
                this._commonBars = commonBars.GetComponent<CommonBars>();
                this._commonBars.BackButton.gameObject.SetActive(false);
            }

            // The Start guide step opens after a 1 s delay when it has not been seen yet.
            if (UIGuideWindow.CheckNeedShowGuide(UIGuideWindow.GuideStep.Start))
            {
                StartCoroutine(DelayAction(1, () =>
                {
                    UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Guide,
                        new ShowWindowData()
                        {
                            contextData = new DataGuideStep()
                            {
                                GuideStep = UIGuideWindow.GuideStep.Start
                            }
                        });
                }));
            }
        }

        public void OnSettingPressed()
        {
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Setting);
        }
    }
}
