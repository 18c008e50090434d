/*
 * Holds a static lookup from integer window IDs, cast from the UIDefine.ID enum, to prefab names,
 * plus a shared folder prefix. The collection initializer calls Add for each entry, so a repeated
 * ID would throw when the class is first initialized.
 */
using System.Collections.Generic;
using UIFrameWork.Model;
using UnityEngine;

namespace UIFrameWork {
//资源路径定义
public class UIResourceDefine {

    // Define all the UI prefabs
    public static Dictionary<int, string> windowPrefabPath = new Dictionary<int, string>(){

        // Main
        { (int)UIDefine.ID.HomeWindow,"UIHomeWindow" },
        { (int)UIDefine.ID.MapWindow,"UIMapWindow" },
        { (int)UIDefine.ID.SlotWindow,"UISlotWindow" },
        { (int)UIDefine.ID.QuickHitWindow,"UIQuickHitWindow" },
        { (int)UIDefine.ID.LuckySpinWindow,"UILuckySpinWindow" },
        { (int)UIDefine.ID.GetCoinsWindow,"UIGetCoinsWindow" },
        { (int)UIDefine.ID.CashSpinWindow,"UICashSpinWindow" },
        { (int)UIDefine.ID.GetMoreWindow,"UIGetMoreWindow" },
        { (int)UIDefine.ID.WalletWindow,"UIWalletWindow" },
        { (int)UIDefine.ID.GuideWindow,"UIGuideWindow" },
        { (int)UIDefine.ID.StartupSpinWindow,"UIStartupSpinWindow" },
        { (int)UIDefine.ID.SetWindow,"UISettingWindow" },
        { (int)UIDefine.ID.RewardX2Window,"UIRewardX2Window" },
        { (int)UIDefine.ID.NormalUnlockWindow,"UINormalBoxUnlockWindow" },
        { (int)UIDefine.ID.NegativeUnlockWindow,"UINegativeBoxUnlockWindow" },
        { (int)UIDefine.ID.BigWinWindow,"UIBigWinWindow" },

    };

    /// <summary>
    /// This is kept separate from the names in windowPrefabPath and ends with a slash, so appending
    /// "UIHomeWindow" gives "Prefabs/UIHomeWindow".
    /// </summary>
    public static string UIPrefabPath = "Prefabs/";

}
}
