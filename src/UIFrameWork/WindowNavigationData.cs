/*
 * Plain data holders for the window framework. WindowCoreData groups a window's type with its
 * show, collider and navigation modes; NavigationData records a window to hide, the windows to
 * show on back and the result data.
 */
using System.Collections.Generic;
using UIFrameWork.Model;
using View.Window;

namespace UIFrameWork
{
    public class WindowCoreData
    {
        public bool forceClearNavigation = false;
        public UIWindowType windowType;
        public UIWindowShowMode showMode;
        public UIWindowColliderMode colliderMode;
        public UIWindowNavigationMode navigationMode;
    }

    public class NavigationData
    {
        public UIWindowBase hideTargetWindow;
        public List<WindowID> backShowTargets;
        public BaseWindowContextData windowResultData;
    }
}
