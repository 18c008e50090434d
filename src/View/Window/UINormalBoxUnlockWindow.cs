/*
 * Pop-up for unlocking a normal chest. It shows a reward range and wires the unlock button to the
 * callback passed in the show data.
 */
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;
using View.Data;

namespace View.Window
{
    public class UINormalBoxUnlockWindow: UIWindowBase
    {
        public UILabel RewardLabel;
        public UIButton UnlockBtn;
        protected override void SetWindowId()
        {
            ID = WindowID.WindowID_NormalBoxUnlock;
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
        public override void ShowWindow(BaseWindowContextData contextData = null) {
            base.ShowWindow(contextData);
            DataBonusChestUnlock dataBonusChestUnlock = contextData as DataBonusChestUnlock;
            if (dataBonusChestUnlock == null) {
                return;
            }

            // The label shows a range from 0.9 to 5 times the reward, with each end rounded by
            // AdjustRewardShow; a reward of 250 gives "300-1300".
            RewardLabel.text = AdjustRewardShow(dataBonusChestUnlock.reward,0.9f) + "-" + AdjustRewardShow(dataBonusChestUnlock.reward, 5f);
            UnlockBtn.isEnabled = dataBonusChestUnlock.videoIsReady;
            // The window is reused, so the previous chest's callback goes first.
            UnlockBtn.onClick.Clear();
            UnlockBtn.onClick.Add(new EventDelegate(dataBonusChestUnlock.unlockCallback));
        }
        

        public void OnCloseClick() {
            UICenterMasterManager.Instance.PopNavigationWindow();
        }

    /// <summary>
    /// Moves the scaled value up to the next multiple of 100, and a value already on a multiple
    /// still gains 100. For reward 1000, 900 becomes 1000 and 5000 becomes 5100.
    /// </summary>
    float AdjustRewardShow(int reward, float multiple) {
        float nextMultiple = reward * multiple;
        //取整个100的数
        float integerPart = nextMultiple + (100 - nextMultiple % 100);
        return integerPart;
    }
    }
}
