/*
 * Window context data that carries a BigRewardConfig to a cash spin window.
 */
using Module;
using UIFrameWork.Model;

namespace View.Data
{
    public class DataCashSpinConfig : BaseWindowContextData
    {
        public  BigRewardConfig BigRewardConfig;

        public DataCashSpinConfig()
        {
        }
    }
}
