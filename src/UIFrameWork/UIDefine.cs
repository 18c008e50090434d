namespace UIFrameWork {
// 窗口预制体编号，UIResourceDefine.windowPrefabPath 的键
public class UIDefine {

    /// <summary>
    /// One id per window prefab. WindowID names the same windows with the same values, so
    /// (int)WindowID finds the prefab; StartupSpinWindow has no WindowID.
    /// </summary>
    public enum ID {
        HomeWindow = 1,
        MapWindow,
        SlotWindow,
        QuickHitWindow,
        LuckySpinWindow,
        GetCoinsWindow,
        CashSpinWindow,
        GetMoreWindow,
        WalletWindow,
        GuideWindow,
        StartupSpinWindow,
        SetWindow,
        RewardX2Window,
        NormalUnlockWindow,
        NegativeUnlockWindow,
        BigWinWindow,
    }
}
}
