using UIFrameWork.Model;

namespace UIFrameWork.Model {
// The full data class to show window
public class ShowWindowData {
   // 强制重新创建窗口实例，默认false
   public bool forceResetWindow = false;

   // 是否清除后退窗口队列，默认false
   public bool forceClearBackSeqData = false;

    // 设置传递的参数
    public BaseWindowContextData contextData;

    // 是否添加window的导航逻辑，制定同级窗口、window的返回逻辑入栈。默认false
    public bool checkNavigation = false;

    // 是否忽略加入window back栈，默认false
    public bool ignoreAddNavData = false;

    // 是否执行忽略逻辑，默认true
    public bool executeNavLogic = true;
}
}
