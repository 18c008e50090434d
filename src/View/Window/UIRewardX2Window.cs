/*
 * Pop-up window whose single button closes it by popping the navigation stack.
 */
using Config;
using Module;
using UIFrameWork;
using UnityEngine;

namespace View.Window
{
    public class UIRewardX2Window : UIWindowBase
    {
        protected override void SetWindowId()
        {
            ID = WindowID.WindowID_RewardX2;
        }

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            InitWindowCoreData();
        }

        protected override void InitWindowCoreData()
        {
            base.InitWindowCoreData();
            // Shown as a pop-up that leaves other windows as they are.
            windowData.windowType = UIWindowType.PopUp;
            windowData.showMode = UIWindowShowMode.DoNothing;
            windowData.navigationMode = UIWindowNavigationMode.NormalNavigation;
        }

        public void onBtnClick()
        {
            UICenterMasterManager.Instance.PopNavigationWindow();
        }
    }
}
