/*
 * Drives one bonus-chest button through three states: locked and waiting for an unlock, cooling
 * down, and open for collecting. Setting CurType fixes the placement id and sprites, and
 * refreshData then picks the state from the server's chest info. Each state change swaps which of
 * the three holder objects is visible. Clicking an open chest asks the bridge to collect it and
 * relocks it. Clicking a locked one shows an unlock window whose callback plays a reward video or,
 * for the Negative type, shows a native dialog, before UnlcokBonusChest moves the chest into
 * cooldown. On destroy it schedules a local reminder that matches the current state.
 */
using System;
using System.Collections.Generic;
using Bridge.Data;
using NorsaRia.Scripts.Bridge;
using NorsaRia.Scripts.Module;
using NorsaRia.Scripts.Module.BonusChest;
using NorsaRia.Scripts.Module.NativeDialog;
using GiftCore;
using GiftCore.General;
using LitJson;
using NotificationCenter;
using SSVideoAdsManagerForUnityNameSpace;
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;
using View.Data;

namespace NorsaRia.Scripts.View.HomeBox
{
    /// <summary>
    /// Registered as a reward-video observer in Start, but the three delegate callbacks below are
    /// empty, so video readiness is only ever polled through SS_VideoStatus.
    /// </summary>
    public class HomeBox : MonoBehaviour, IZFRewardVideoManagerDelegate
    {
        private BoxType _curType;

        /// <summary>
        /// HomeBoxManager sets this right after instantiating the prefab. The setter immediately
        /// updates _curPlacementId and the three sprites, so every bridge request after it uses
        /// this type's placement.
        /// </summary>
        public BoxType CurType
        {
            get { return _curType; }
            set
            {
                _curType = value;
                SetPlacementIdAndRefreshUiByBoxType(CurType);
            }
        }

        /// <summary>
        /// Placement id sent with every collect and unlock request and passed as reward_from to the
        /// native dialog; it stays null until CurType is first assigned.
        /// </summary>
        private string _curPlacementId;

        private BoxState _curState;

        /// <summary>
        /// Assigning this, even to the same value, reruns ChangeUiByBoxState, so setting the state
        /// is enough to switch the visible holder.
        /// </summary>
        private BoxState CurState
        {
            get { return _curState; }
            set
            {
                _curState = value;
                ChangeUiByBoxState(CurState);
            }
        }

        public ClickUnlockHolder ClickUnlockHolder;
        public CooldownHolder CooldownHolder;
        public OpenHolder OpenHolder;

        /// <summary>
        /// Indexes 0 and 1 receive the closed sprite and index 2 the open sprite, so the list needs
        /// at least three entries.
        /// </summary>
        public List<UISprite> BoxUIList;

        /// <summary>
        /// Reward shown in the unlock window and passed to the native dialog. It is refreshed from
        /// next_bonus_reward only when the chest enters the locked state.
        /// </summary>
        private int _nextReward;

        /// <summary>
        /// Kept from the last response that carried a game_config; while null, the play-limit check
        /// after collecting is skipped.
        /// </summary>
        private BonusChestGameConfig _bonusChestGameConfig;

        private void Start()
        {
            this.SS_RegisterVideoObserver();
            // When CooldownHolder reports that its countdown has finished, the chest becomes
            // collectable without a new server call.
            CooldownHolder.doWhenCountFinish = () => { CurState = BoxState.Open; };
        }

        /// <summary>
        /// Picks the state in priority order: any non-zero is_locked wins over cooldown, and only
        /// an unlocked chest with no remaining cooldown is Open. For example, is_locked 0 with
        /// cool_down_remain_time 30000 gives Cooldown with that time, while is_locked 1 ignores the
        /// cooldown value entirely.
        /// </summary>
        public void refreshData(BonusChestInfo bonusChestInfo)
        {
            if (bonusChestInfo.game_item.is_locked != 0)
            {
                CurState = BoxState.ClickUnlock;
                _nextReward = bonusChestInfo.game_item.next_bonus_reward;
            }
            else
            {
                if (bonusChestInfo.game_item.cool_down_remain_time > 0)
                {
                    CurState = BoxState.Cooldown;
                    // The state is assigned first, which activates CooldownHolder, and only then
                    // is the remaining time handed to it.
                    CooldownHolder.SetCooldownTime(bonusChestInfo.game_item.cool_down_remain_time);
                }
                else
                {
                    CurState = BoxState.Open;
                }
            }

            // A response without game_config keeps the earlier config instead of clearing it.
            if (bonusChestInfo.game_config != null)
            {
                _bonusChestGameConfig = bonusChestInfo.game_config;
            }
        }

        public void onBoxClick()
        {
            // The current state alone decides the action; a click during cooldown only shows the
            // platform cooldown dialog.
            switch (CurState)
            {
                case BoxState.Open:
                    Gift3Bridge.Instance._DoBonusChest(new BonusChestRequest
                    {
                        placement_id = _curPlacementId
                    }, response =>
                    {
                        // A failed code or an empty payload leaves the state Open, so the user can
                        // click again.
                        if (response.meta.code != 0 || string.IsNullOrEmpty(response.data))
                        {
                            return;
                        }

                        var bonusChestInfo = JsonMapper.ToObject<BonusChestInfo>(response.data);
                        NotificationController.Instance.SendNotification(10086, bonusChestInfo);
                        // After collecting, the chest relocks and waits for an unlock, with the
                        // next reward taken from this response.
                        CurState = BoxState.ClickUnlock;
                        _nextReward = bonusChestInfo.game_item.next_bonus_reward;

                        // Hides this box only once total_play_times exceeds max_play_times; with 5
                        // plays and a max of 5 it stays visible.
                        if (_bonusChestGameConfig != null &&
                            bonusChestInfo.game_item.total_play_times > _bonusChestGameConfig.max_play_times)
                        {
                            gameObject.SetActive(false);
                        }
                    });
                    break;
                case BoxState.ClickUnlock:
                    // Golden and Silver share the normal unlock window and Negative uses its own;
                    // the initial value covers any other type.
                    var windowId = WindowID.WindowID_NormalBoxUnlock;
                    switch (CurType)
                    {
                        case BoxType.Golden:
                        case BoxType.Silver:
                            windowId = WindowID.WindowID_NormalBoxUnlock;
                            break;
                        case BoxType.Negative:
                            windowId = WindowID.WindowID_NegativeBoxUnlock;
                            break;
                    }

                    UICenterMasterManager.Instance.ShowWindow(
                        windowId, new ShowWindowData
                        {
                            contextData = new DataBonusChestUnlock
                            {
                                reward = _nextReward,
                                videoIsReady = this.SS_VideoStatus() == ZFRewardVideoStatus.Ready,
                                unlockCallback = () =>
                                {
                                    // Readiness is checked again at click time, because
                                    // videoIsReady was captured when the window opened.
                                    if (this.SS_VideoStatus() == ZFRewardVideoStatus.Ready)
                                    {
                                        this.SS_PlayVideo();
                                        // The unlock request is sent as soon as playback starts,
                                        // without waiting for any video callback.
                                        UnlcokBonusChest();
                                    }
                                    else
                                    {
                                        // With no video ready, only the Negative type has a
                                        // fallback; for Golden and Silver the callback does
                                        // nothing.
                                        if (CurType == BoxType.Negative)
                                        {
                                            Gift3Bridge.Instance._ShowNativeDialog(new ShowNativeDialogRequest
                                                {
                                                    dialog_type =
                                                        NativeAdContant
                                                            .dialog_type_nagetive_native_ad,
                                                    reward_count = _nextReward,
                                                    reward_from = _curPlacementId
                                                },
                                                platformResponse =>
                                                {
                                                    // The chest is unlocked only when the dialog reports
                                                    // code 0.
                                                    if (platformResponse.meta.code == 0)
                                                    {
                                                        UnlcokBonusChest();
                                                    }
                                                });
                                        }
                                    }
                                }
                            }
                        }
                    );
                    break;
                case BoxState.Cooldown:
                    Gift3Bridge.Instance._ShowCoolDownDialog();
                    break;
            }
        }

        /// <summary>
        /// Asks the bridge to unlock this placement. A successful response moves the chest into
        /// Cooldown using the remaining time sent by the server.
        /// </summary>
        private void UnlcokBonusChest()
        {
            Gift3Bridge.Instance._UnlockBonusChest(new BonusChestRequest
            {
                placement_id = _curPlacementId
            }, r =>
            {
                // On a non-zero code or empty data the window closes and the chest stays locked.
                UICenterMasterManager.Instance.PopNavigationWindow(null);
                if (r.meta.code != 0 || string.IsNullOrEmpty(r.data))
                {
                    return;
                }
                var bonusChestInfo = JsonMapper.ToObject<BonusChestInfo>(r.data);
                CurState = BoxState.Cooldown;
                CooldownHolder.gameObject.SetActive(true);
                CooldownHolder.SetCooldownTime(bonusChestInfo.game_item.cool_down_remain_time);
            });
        }

        /// <summary>
        /// Each state activates exactly one of the three holders and deactivates the other two.
        /// </summary>
        private void ChangeUiByBoxState(BoxState state)
        {
            switch (state)
            {
                case BoxState.Open:
                    OpenHolder.gameObject.SetActive(true);
                    CooldownHolder.gameObject.SetActive(false);
                    ClickUnlockHolder.gameObject.SetActive(false);
                    break;
                case BoxState.Cooldown:
                    OpenHolder.gameObject.SetActive(false);
                    CooldownHolder.gameObject.SetActive(true);
                    ClickUnlockHolder.gameObject.SetActive(false);
                    break;
                case BoxState.ClickUnlock:
                    OpenHolder.gameObject.SetActive(false);
                    CooldownHolder.gameObject.SetActive(false);
                    ClickUnlockHolder.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Maps the type to its placement id and sprite names. A value outside the three cases
        /// keeps the old placement id and sets empty sprite names.
        /// </summary>
        private void SetPlacementIdAndRefreshUiByBoxType(BoxType type)
        {
            string boxName = string.Empty;
            string openBoxName = string.Empty;
            switch (type)
            {
                case BoxType.Golden:
                    _curPlacementId = BonusChestConstant.gold_chest;
                    boxName = "goldenChest@3x";
                    openBoxName = "goldenChestOpen@3x";
                    break;
                case BoxType.Silver:
                    _curPlacementId = BonusChestConstant.silver_chest;
                    boxName = "silverychest@3x";
                    openBoxName = "silverychestOpen@3x";
                    break;
                case BoxType.Negative:
                    _curPlacementId = BonusChestConstant.negative_video_chest;
                    boxName = "gamechest@3x";
                    openBoxName = "gamechestOpen@3x";
                    break;
            }

            BoxUIList[0].spriteName = boxName;
            BoxUIList[1].spriteName = boxName;
            BoxUIList[2].spriteName = openBoxName;
        }

        enum BoxState
        {
            ClickUnlock,
            Open,
            Cooldown
        }

        public enum BoxType
        {
            Golden,
            Silver,
            Negative
        }

        #region RewardVideoListener

        public void videoDidUpdateStatus(ZFRewardVideoStatus status)
        {
        }

        public void videoWillStartPlayingWithPlatform(ZFRewardVideoType platform, string error)
        {
        }

        public void videoDidFinishedWithPlatform(ZFRewardVideoType platform)
        {
        }

        #endregion

        //离开场景之前发送本地通知
        private void OnDestroy()
        {
            LocalNotify();
        }

        /// <summary>
        /// Builds the reminder from the current type and state. A locked chest gets a
        /// forget-to-open reminder with time 0, and a cooling chest gets a chest-full reminder. An
        /// open chest sends nothing. The {} in each description becomes golden, silver or special.
        /// </summary>
        private void LocalNotify()
        {
            var info = new RemindLocalNotifyInfo();
            string chestType = string.Empty;
            switch (CurType)
            {
                case BoxType.Golden:
                    chestType = "golden";
                    break;
                case BoxType.Silver:
                    chestType = "silver";
                    break;
                case BoxType.Negative:
                    chestType = "special";
                    break;
            }

            switch (CurState)
            {
                case BoxState.ClickUnlock:
                    info.remind_type = RemindLocalNotifyConstant.type_forget_open_chest;
                    info.time = 0;
                    info.chest_desc = RemindLocalNotifyConstant.type_forget_open_chest_desc.Replace("{}", chestType);
                    AppUnityBridge.Instance.RemindLocalNotify(info);
                    break;
                case BoxState.Cooldown:
                    info.remind_type = RemindLocalNotifyConstant.type_chest_full;
                    // CooldownRemainTime is read when the box is destroyed, so the reminder uses
                    // the countdown left at that moment.
                    info.time = CooldownHolder.CooldownRemainTime;
                    info.chest_desc = RemindLocalNotifyConstant.type_chest_full_desc.Replace("{}", chestType);
                    AppUnityBridge.Instance.RemindLocalNotify(info);
                    break;
            }
        }
    }
}
