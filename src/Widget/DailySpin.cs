/*
 * Shows the daily bonus stars as "stars/max". Subscribing RefreshValue to GameManager's change
 * event keeps the label current, and OnDestroy removes the handler again. ShowCashSpinWindow first
 * hides any guide window that is showing and clears its flag, then opens the cash spin window.
 */
namespace Widget {
    using NorsaRia.Scripts;
    using View.Window;

    using UIFrameWork;
    using UnityEngine;

    public class DailySpin : MonoBehaviour {
        public UILabel starsLabel;

        void Start() {
            RefreshValue(GameManager.getInstance().DailyBonusStars);
            GameManager.getInstance().onDailyBonusStarsChanged += RefreshValue;
        }

        public void RefreshValue(int stars) {
            starsLabel.text = stars + "/" + GameManager.getInstance().MaxStarCount;
        }

        public void ShowCashSpinWindow() {
            if (UIGuideWindow.CheckGuideIsShowing()) {
                UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Guide);
                UIGuideWindow.SetGuideIsShowState(false);
            }

            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Cash_Spin);
            }
        private void OnDestroy() {
            GameManager.getInstance().onDailyBonusStarsChanged -= RefreshValue;
        }
    }
}
