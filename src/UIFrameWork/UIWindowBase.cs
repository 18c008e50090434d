using System;
using System.Collections;
using UIFrameWork.Model;
using UnityEngine;

namespace UIFrameWork
{
    /// <summary>
    /// Base of every window that UICenterMasterManager opens. On Awake the window names itself
    /// (SetWindowId) and fills its windowData (InitWindowOnAwake, InitWindowCoreData); the manager
    /// reads windowData to decide what to hide and what goes on the back stack.
    /// </summary>
    public abstract class UIWindowBase : MonoBehaviour
    {
        [HideInInspector]
        public WindowID ID = WindowID.WindowID_Invaild;

        // 返回时要显示的窗口
        [HideInInspector]
        public WindowID preWindowID = WindowID.WindowID_Invaild;

        [HideInInspector]
        public WindowCoreData windowData;

        public bool isShown { get; private set; }

        private void Awake()
        {
            SetWindowId();
            InitWindowOnAwake();
        }

        protected abstract void SetWindowId();

        /// <summary>
        /// Starts windowData from the defaults; windows override it and set their own modes after
        /// the base call.
        /// </summary>
        protected virtual void InitWindowCoreData()
        {
            windowData = new WindowCoreData();
        }

        public virtual void InitWindowOnAwake()
        {
            InitWindowCoreData();
        }

        public virtual void ShowWindow(BaseWindowContextData contextData = null)
        {
            isShown = true;
            gameObject.SetActive(true);
        }

        public void HideWindowDirectly()
        {
            isShown = false;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Called after the manager has hidden the window.
        /// </summary>
        protected virtual void OnWindowHide()
        {
        }

        internal void HideWindowByManager()
        {
            HideWindowDirectly();
            OnWindowHide();
        }

        protected IEnumerator DelayAction(float delayTime, Action action)
        {
            yield return new WaitForSeconds(delayTime);
            action();
        }
    }
}
