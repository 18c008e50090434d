/*
 * Rewarded-video offer window. Start reads watch_video_coins from the remote config and shows it
 * on the button label. A click plays a video only when the video status is Ready and is otherwise
 * ignored. When the video manager reports a finished video, the window closes and the coins are
 * added.
 */
using BaseCore.Singleton;
using GoPlane.Data;
using UnityEngine;
using UnityEngine.UI;
using SSVideoAdsManagerForUnityNameSpace;

namespace GoPlane.View
{
    public class PlaneGetMoreWindow : MonoBehaviour, IZFRewardVideoManagerDelegate
    {
        [HideInInspector]
        public int videoAddCoinsAmout;

        public Text WatchVideoDesc;

        public void OnCloseClick()
        {
            gameObject.SetActive(false);
        }

        // Start is called before the first frame update
        void Start()
        {
            videoAddCoinsAmout = NorsaRia.Scripts.GameManager.getInstance().RemoteConfig.misc_config.watch_video_coins;
            WatchVideoDesc.text = string.Format("Watch Video+{0}", this.videoAddCoinsAmout);
        }

        public void OnWatchVideoButtonClick()
        {
            // If no video is ready, the click does nothing and gives no feedback.
            if (this.SS_VideoStatus() == ZFRewardVideoStatus.Ready)   //视频可以播放，调用显示视频方法
            {
                this.SS_PlayVideo();
            }
        }

        public void videoDidUpdateStatus(ZFRewardVideoStatus status)
        {

        }

        public void videoWillStartPlayingWithPlatform(ZFRewardVideoType platform, string error)
        {

        }

        /// <summary>
        /// Only the finish callback grants coins; the status and start callbacks are left empty.
        /// </summary>
        public void videoDidFinishedWithPlatform(ZFRewardVideoType platform)
        {
            this.gameObject.SetActive(false);
            Singleton<MoneyManager>.Instance.coins = Singleton<MoneyManager>.Instance.coins + videoAddCoinsAmout;
        }
    }
}
