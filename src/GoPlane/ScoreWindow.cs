/*
 * End-of-round score window. On enable it shows ScoreManager's score both plainly and as "X n",
 * and shows a banner ad tagged "reward". The banner is hidden again on disable. OnCoolClick closes
 * the window and then runs the optional doWhenClosed callback.
 */
using BaseCore.Singleton;
using GiftCore.General;
using GoPlane.Data;
using UnityEngine;
using UnityEngine.UI;

namespace GoPlane
{
    public class ScoreWindow : MonoBehaviour
    {
        public Text topScore;
        public Text bottomScore;
        public System.Action doWhenClosed;

        private void OnEnable()
        {
            topScore.text = MonoSingleton<ScoreManager>.Instance.score.ToString();
            bottomScore.text = string.Format("X {0}", MonoSingleton<ScoreManager>.Instance.score);
            MonoSingleton<GiftNativeAdsBridge>.Instance._ShowPlayerBannerAd("reward");
        }

        private void OnDisable()
        {
            MonoSingleton<GiftNativeAdsBridge>.Instance._HidePlayerBannerAd();
        }

        public void OnCoolClick()
        {
            // Deactivating first runs OnDisable, so the banner is hidden before doWhenClosed is
            // invoked.
            gameObject.SetActive(false);
            if (doWhenClosed != null)
            {
                doWhenClosed.Invoke();
            }
        }
    }
}
