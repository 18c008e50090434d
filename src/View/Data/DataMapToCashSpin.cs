/*
 * Window context data sent from the map to the cash spin window: whether no games remain, and a
 * callback that receives the BigReward on close.
 */
using System;
using Module;
using Module.Game;
using UIFrameWork.Model;

namespace View.Data
{
    public class DataMapToCashSpin : BaseWindowContextData
    {
        public bool noMoreGame;
        public Action<BigReward> doWhenCashSpinClosed;

        public DataMapToCashSpin()
        {

        }
    }
}
