/*
 * Settings panel. It shows a "setting" banner while enabled and hides it on disable. Feedback
 * calls the native bridge, and Back deactivates the panel, which also hides the banner.
 */
using BaseCore.Singleton;
using NorsaRia.Scripts;
using GiftCore.General;
using NotificationCenter;
using UnityEngine;

namespace GoPlane.View
{
    public class SettingView: MonoBehaviour
    {
        public void OnFeedbackClick()
        {
            MonoSingleton<AppUnityBridge>.Instance.Feedback();
        }

        public void OnBackClick()
        {
            this.gameObject.SetActive(false);
        }

        private void OnEnable()
        {
            MonoSingleton<GiftNativeAdsBridge>.Instance._ShowPlayerBannerAd("setting");
        }

        private void OnDisable()
        {
            MonoSingleton<GiftNativeAdsBridge>.Instance._HidePlayerBannerAd();
        }
    }
}
