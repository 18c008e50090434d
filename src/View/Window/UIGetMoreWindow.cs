/*
 * Popup that keeps an optional action from its context data and runs that action after it closes
 * itself. UICashSpinWindow opens it with its own closeWindow when stars are short, so dismissing
 * it also closes the wheel.
 */
using System;
using UIFrameWork;
using UIFrameWork.Model;
using View.Data;
using View.Holder;

namespace View.Window
{
    public class UIGetMoreWindow : UIWindowBase
    {
        protected override void SetWindowId()
        {
            this.ID = WindowID.WindowID_Get_More;
        }

        public UIButton UiButton;
        /// <summary>
        /// Cleared on every show, so an action from an earlier opening is never run again.
        /// </summary>
        private Action _action;

        /// <summary>
        /// The action runs after the manager has closed this window.
        /// </summary>
        public void closeWindow()
        {
            UICenterMasterManager.Instance.CloseWindow(this.ID);

            if (this._action != null)
            {
                this._action();
            }
        }

        protected override void InitWindowCoreData()
        {
            base.InitWindowCoreData();
            this.windowData.windowType = UIWindowType.PopUp;
            this.windowData.showMode = UIWindowShowMode.DoNothing;
            this.windowData.navigationMode = UIWindowNavigationMode.IgnoreNavigation;
            this.windowData.colliderMode = UIWindowColliderMode.WithBg;
        }

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            this.InitWindowCoreData();
        }

        public override void ShowWindow(BaseWindowContextData contextData = null)
        {
            base.ShowWindow(contextData);
            DataGetMoreInfo dataGetMoreInfo = contextData as DataGetMoreInfo;
            this._action = null;
            if (dataGetMoreInfo != null)
            {
                this._action = dataGetMoreInfo.action;
            }
        }
    }
}
