/*
 * Connects Unity code to the native app layer. On Awake it points the EventLogger delegates of the
 * three event helpers at OnEvent, so all their analytics events end in one native onEvent call.
 * Each other method forwards a single call, named by a string such as showRateUs or
 * remindLocalNotify, to _platformHelper with its arguments.
 */
using BaseCore.Singleton;
using NorsaRia.Scripts;
using GiftCore.Launch;
using GiftNewwork;
using LitJson;
using UnityEngine;

namespace GiftCore.General {
    public class AppUnityBridge : BaseBridge<AppUnityBridge> {
        protected override void DoInitOnAwake() {
            // Gift3AdsShowEventHelper and Gift3LaunchEventHelper skip all logging until this
            // assignment has run.
            Singleton<GiftNetworkEventHelper>.Instance.EventLogger = OnEvent;
            Singleton<Gift3AdsShowEventHelper>.Instance.EventLogger = OnEvent;
            Singleton<Gift3LaunchEventHelper>.Instance.EventLogger = OnEvent;
        }

        protected override string getBridgeName() {
            return "com.pelderel.bridge.AppUnityBridge";
        }

        /// 统计数据
        public void OnEvent(string eventID, string key, string value) {
            Debug.Log("UmengEventID:" + eventID + ",key:" + key + ",value:" + value);
            // Arguments keep the order eventID, key, value; e.g. the launch helper sends
            // ("finish_launch", "resultinfo", to).
            _platformHelper.CallNative("onEvent", eventID, key, value);
        }

        #region 点击排行榜去评价游戏
        public void _ShowRateUs() {
            Debug.Log("[sent to native :] show rate us");
            _platformHelper.CallNative("showRateUs", null, null);
        }

        #endregion

        #region 复制邀请码
        public void _CopyTextToClipboard(string text) {
            _platformHelper.CallNative("copyTextToClipboard", text);
        }

        #endregion

        #region  3.3.0版本新增，摇动手机
        public void DeviceShake() {
            _platformHelper.CallNative("deviceShake", null, null);
        }
        #endregion

        #region 3.6.5 版本新增, 意见反馈
        public void Feedback() {
            _platformHelper.CallNative("feedback", null, null);
        }
        #endregion

        #region android 本地推送

        /// <summary>
        /// 匹配本地的ios和android的推送
        /// </summary>
        /// <param name="remindLocalNotifyInfo">推送信息</param>
        public void RemindLocalNotify(RemindLocalNotifyInfo remindLocalNotifyInfo) {
            Debug.Log("[kvt test] : " + JsonMapper.ToJson(remindLocalNotifyInfo));
            // The notification info goes across as one JSON string holding the remind_type, time
            // and chest_desc fields.
            _platformHelper.CallNative("remindLocalNotify", JsonMapper.ToJson(remindLocalNotifyInfo));
        }
        #endregion
    }

    /// <summary>
    /// Type codes and description strings for the local reminders; each description contains a
    /// literal {} marker.
    /// </summary>
    public class RemindLocalNotifyConstant {
        public static readonly string type_chest_full = "chest_full";
        public static readonly string type_forget_open_chest = "forget_open_chest";
        public static readonly string type_forget_open_chest_desc = "You forgot to open your {} chest!";
        public static readonly string type_chest_full_desc = "Your {} chest is ready now, open to get your money now!";
    }

    [System.Serializable]
    public class RemindLocalNotifyInfo {
        public string remind_type;
        public long time;
        public string chest_desc;
    }
}
