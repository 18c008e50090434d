/*
 * Pop-up that offers to unlock a bonus chest for a reward, wiring the unlock button to the
 * callback passed in the show data.
 */
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;
using View.Data;

namespace View.Window
{
    public class UINegativeBoxUnlockWindow :UIWindowBase
    {
        public UILabel RewardLabel;
        public UIButton UnlockBtn;
        protected override void SetWindowId()
        {
            ID = WindowID.WindowID_NegativeBoxUnlock;
        }

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            InitWindowCoreData();
        }

        protected override void InitWindowCoreData()
        {
            base.InitWindowCoreData();
            windowData.windowType = UIWindowType.PopUp;
            windowData.showMode = UIWindowShowMode.DoNothing;
            windowData.navigationMode = UIWindowNavigationMode.NormalNavigation;
        }
        /// <summary>
        /// Any other context data leaves the label and button as they were from the previous
        /// showing. The button is usable only when the data says a video is ready.
        /// </summary>
        public override void ShowWindow(BaseWindowContextData contextData = null) {
            base.ShowWindow(contextData);
            DataBonusChestUnlock dataBonusChestUnlock = contextData as DataBonusChestUnlock;
            if (dataBonusChestUnlock == null) {
                return;
            }
            RewardLabel.text = "+ " + dataBonusChestUnlock.reward;//加号是前端自己加的
            UnlockBtn.isEnabled = dataBonusChestUnlock.videoIsReady;
            // The window is reused, so the previous chest's callback goes first.
            UnlockBtn.onClick.Clear();
            UnlockBtn.onClick.Add(new EventDelegate(dataBonusChestUnlock.unlockCallback));
        }
        
        /// <summary>
        /// Closes by popping the navigation stack rather than closing by ID.
        /// </summary>
        public void OnCloseClick() {
            UICenterMasterManager.Instance.PopNavigationWindow();
        }
    }
}
