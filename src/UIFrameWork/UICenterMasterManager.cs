using System;
using System.Collections.Generic;
using BaseCore.Singleton;
using UIFrameWork.Model;
using UnityEngine;

namespace UIFrameWork
{
    /// <summary>
    /// Opens windows by WindowID. A window is loaded once from Prefabs/ + its prefab name, placed
    /// under the scene object "UIRoot", and reused until it is destroyed. NormalNavigation windows
    /// go on a back stack; going back hides the top window and shows again the windows it hid.
    /// </summary>
    public class UICenterMasterManager : Singleton<UICenterMasterManager>
    {
        private const string UIRootName = "UIRoot";

        private readonly Dictionary<WindowID, UIWindowBase> allWindows = new Dictionary<WindowID, UIWindowBase>();
        private readonly List<NavigationData> backSequence = new List<NavigationData>();
        private Transform uiRoot;

        public void ShowWindow(WindowID id, ShowWindowData showData = null)
        {
            UIWindowBase window = LoadWindow(id);
            if (window == null)
            {
                return;
            }

            if (window.windowData.forceClearNavigation)
            {
                backSequence.Clear();
            }

            // Fixed windows (the guide) stay on screen when another window hides the others.
            List<WindowID> hiddenWindows = new List<WindowID>();
            if (window.windowData.showMode == UIWindowShowMode.HideOtherWindow)
            {
                foreach (KeyValuePair<WindowID, UIWindowBase> pair in new List<KeyValuePair<WindowID, UIWindowBase>>(allWindows))
                {
                    UIWindowBase other = pair.Value;
                    if (other == null || other == window || !other.isShown ||
                        other.windowData.windowType == UIWindowType.Fixed)
                    {
                        continue;
                    }
                    other.HideWindowByManager();
                    hiddenWindows.Add(pair.Key);
                }
            }

            if (window.windowData.navigationMode == UIWindowNavigationMode.NormalNavigation)
            {
                NavigationData top = backSequence.Count > 0 ? backSequence[backSequence.Count - 1] : null;
                if (top != null && top.hideTargetWindow == window)
                {
                    top.backShowTargets.AddRange(hiddenWindows);
                }
                else
                {
                    backSequence.Add(new NavigationData
                    {
                        hideTargetWindow = window,
                        backShowTargets = hiddenWindows
                    });
                }
            }

            window.ShowWindow(showData == null ? null : showData.contextData);
        }

        public void HideWindow(WindowID id, Action onComplete = null)
        {
            UIWindowBase window = LiveWindow(id);
            if (window != null && window.isShown)
            {
                window.HideWindowByManager();
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>
        /// Hides the window, takes it off the back stack and shows again the windows it hid.
        /// </summary>
        public void CloseWindow(WindowID id)
        {
            UIWindowBase window = LiveWindow(id);
            if (window == null)
            {
                return;
            }
            if (window.isShown)
            {
                window.HideWindowByManager();
            }

            int index = backSequence.FindLastIndex(data => data.hideTargetWindow == window);
            if (index < 0)
            {
                return;
            }
            NavigationData navigationData = backSequence[index];
            backSequence.RemoveAt(index);
            ShowBackTargets(navigationData);
        }

        /// <summary>
        /// Goes back one step: hides the top window of the back stack and shows again the windows it
        /// hid, handing them windowData (a game hands its reward back to the map). The bottom window
        /// stays.
        /// </summary>
        public void PopNavigationWindow(BaseWindowContextData windowData = null)
        {
            if (backSequence.Count < 2)
            {
                return;
            }
            NavigationData navigationData = backSequence[backSequence.Count - 1];
            backSequence.RemoveAt(backSequence.Count - 1);
            UIWindowBase window = navigationData.hideTargetWindow;
            if (window != null && window.isShown)
            {
                window.HideWindowByManager();
            }
            navigationData.windowResultData = windowData;
            ShowBackTargets(navigationData);
        }

        /// <summary>
        /// Windows destroyed meanwhile are skipped. When none of the hidden windows can be shown, the
        /// window's preWindowID is shown if it is still loaded and hidden.
        /// </summary>
        private void ShowBackTargets(NavigationData navigationData)
        {
            bool shownAny = false;
            foreach (WindowID backId in navigationData.backShowTargets)
            {
                UIWindowBase backWindow = LiveWindow(backId);
                if (backWindow != null && !backWindow.isShown)
                {
                    backWindow.ShowWindow(navigationData.windowResultData);
                    shownAny = true;
                }
            }

            UIWindowBase window = navigationData.hideTargetWindow;
            if (!shownAny && window != null)
            {
                UIWindowBase preWindow = LiveWindow(window.preWindowID);
                if (preWindow != null && !preWindow.isShown)
                {
                    preWindow.ShowWindow(navigationData.windowResultData);
                }
            }
        }

        private UIWindowBase LiveWindow(WindowID id)
        {
            UIWindowBase window;
            if (allWindows.TryGetValue(id, out window) && window != null)
            {
                return window;
            }
            allWindows.Remove(id);
            return null;
        }

        /// <summary>
        /// The loaded window, or a new one from its prefab: it wakes up (SetWindowId,
        /// InitWindowOnAwake) and is left hidden until ShowWindow.
        /// </summary>
        private UIWindowBase LoadWindow(WindowID id)
        {
            UIWindowBase window = LiveWindow(id);
            if (window != null)
            {
                return window;
            }

            string prefabName;
            if (!UIResourceDefine.windowPrefabPath.TryGetValue((int)id, out prefabName))
            {
                Debug.LogError("UICenterMasterManager: no prefab for " + id);
                return null;
            }
            string path = UIResourceDefine.UIPrefabPath + prefabName;
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Debug.LogError("UICenterMasterManager: cannot load " + path);
                return null;
            }

            GameObject windowObject = UnityEngine.Object.Instantiate(prefab, GetUIRoot());
            windowObject.name = prefabName;
            window = windowObject.GetComponent<UIWindowBase>();
            if (window == null)
            {
                Debug.LogError("UICenterMasterManager: " + path + " has no UIWindowBase");
                UnityEngine.Object.Destroy(windowObject);
                return null;
            }
            // A prefab saved inactive wakes up here.
            windowObject.SetActive(true);
            window.HideWindowDirectly();
            allWindows[id] = window;
            return window;
        }

        private Transform GetUIRoot()
        {
            if (uiRoot == null)
            {
                GameObject root = GameObject.Find(UIRootName);
                if (root == null)
                {
                    root = new GameObject(UIRootName);
                }
                uiRoot = root.transform;
            }
            return uiRoot;
        }
    }
}
