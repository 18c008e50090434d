/*
 * Window context data for a coin reward: the source, the amount, a big-win flag and a callback for
 * when the window closes.
 */
using System;
using UIFrameWork.Model;

namespace View.Data
{
    public class DataGetCoinsInfo : BaseWindowContextData
    {
        public string coinsFrom = null;
        public int coinsAmout = 0;

        public Action doWhenWindowClosed;
        public bool is_big_win;

        public DataGetCoinsInfo()
        {

        }
    }
}
