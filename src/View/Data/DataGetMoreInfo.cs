/*
 * Window context data that holds one action for the receiving window to call.
 */
using System;
using UIFrameWork.Model;

namespace View.Data
{
    public class DataGetMoreInfo : BaseWindowContextData
    {
        public Action action;

        public DataGetMoreInfo()
        {

        }
    }
}
