/*
 * Declares the window ids and the enums that describe how a window is shown. Each id is cast from
 * the matching UIDefine.ID, so converting an id to int gives its prefab key.
 */
namespace UIFrameWork
{
    // 窗口编号，值与 UIDefine.ID 相同
    public enum WindowID
    {
        /// <summary>
        /// 0 is not a UIDefine.ID value, because HomeWindow starts at 1, so it marks a window whose
        /// id is not set; UIWindowBase starts both ID and preWindowID with it.
        /// </summary>
        WindowID_Invaild = 0,
        WindowID_Home = (int)UIDefine.ID.HomeWindow,
        WindowID_Map = (int)UIDefine.ID.MapWindow,
        WindowID_Game_Slot = (int)UIDefine.ID.SlotWindow,
        WindowID_Game_QuickHit = (int)UIDefine.ID.QuickHitWindow,
        WindowID_Game_LuckySpin = (int)UIDefine.ID.LuckySpinWindow,
        WindowID_Get_Coins = (int)UIDefine.ID.GetCoinsWindow,
        WindowID_Cash_Spin = (int)UIDefine.ID.CashSpinWindow,
        WindowID_Get_More = (int)UIDefine.ID.GetMoreWindow,
        WindowID_Wallet = (int)UIDefine.ID.WalletWindow,
        WindowID_Guide = (int)UIDefine.ID.GuideWindow,
        WindowID_Setting = (int)UIDefine.ID.SetWindow,
        WindowID_RewardX2 = (int)UIDefine.ID.RewardX2Window,
        WindowID_NormalBoxUnlock = (int)UIDefine.ID.NormalUnlockWindow,
        WindowID_NegativeBoxUnlock = (int)UIDefine.ID.NegativeUnlockWindow,
        WindowID_BigWin = (int)UIDefine.ID.BigWinWindow,
    }

    // 窗口类型；未设置时为 Normal
    public enum UIWindowType
    {
        Normal,
        Fixed,
        PopUp,
    }

    // 显示时是否隐藏其他窗口
    public enum UIWindowShowMode
    {
        /// <summary>
        /// DoNothing is 0, the value of a field of this enum that was never set.
        /// </summary>
        DoNothing,
        HideOtherWindow,
    }

    // 是否加入返回栈
    public enum UIWindowNavigationMode
    {
        IgnoreNavigation,
        NormalNavigation,
    }

    // 窗口背后的遮挡；未设置时为 None
    public enum UIWindowColliderMode
    {
        None,
        WithBg,
    }
}
