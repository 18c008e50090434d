/*
 * Window context data for a big-win window: the reward amount, its source and a callback for when
 * the window closes.
 */
using System;
using UIFrameWork.Model;

namespace View.Data
{
    // 回话数据
    public class DataBigWin : BaseWindowContextData
    {
        public int reward = 0;
        public string rewardFrom = null;
        public Action doWhenWindowClosed;

        public DataBigWin()
        {

        }
    }
}
