/*
 * Starts the UI by opening the home window, and turns a ShowAdRequest into either the big-win
 * window or the get-coins window. Awake stores the component in the static Instance before Start
 * runs, so other code can reach showReward through Instance once this object has awoken.
 */
using System;
using Bridge.Data;
using NorsaRia.Scripts.Bridge;
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;
using View.Data;

/// <summary>
/// this nameSpaces only Use g3 application
/// </summary>
namespace NorsaRia.Scripts
{
    /// <summary>
    /// 程序开始
    /// </summary>
    public class CommonController : MonoBehaviour
    {
        /// <summary>
        /// Holds the component whose Awake ran last; it is null before any has run.
        /// </summary>
        public static CommonController Instance;

        private void Awake()
        {
            Instance = this;
            
        }

        void Start()
        {
            
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Home);
        }
        
        /// <summary>
        /// show reward view
        /// </summary>
        /// <param name="adRequest"></param>
        /// <param name="adStatus">完成下一步 返回</param>
        public void showReward(ShowAdRequest adRequest, Action adStatus)
        {
            // Big wins open WindowID_BigWin and everything else opens WindowID_Get_Coins; adStatus
            // is passed as doWhenWindowClosed to whichever window opens.
            if (adRequest.is_big_win)
            {
                UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_BigWin, new ShowWindowData()
                {
                    contextData = new DataBigWin()
                    {
                        reward = adRequest.reward_count,
                        rewardFrom = adRequest.reward_from,
                        doWhenWindowClosed = adStatus,
                    }
                });
            }
            else
            {
                // Reached only when is_big_win is false, so the is_big_win copied into
                // DataGetCoinsInfo is always false here.
                UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Get_Coins, new ShowWindowData()
                {
                    contextData = new DataGetCoinsInfo()
                    {
                        coinsAmout = adRequest.reward_count,
                        coinsFrom = adRequest.reward_from,
                        doWhenWindowClosed = adStatus,
                        is_big_win = adRequest.is_big_win
                    }
                });
            }
        }
    }
}
