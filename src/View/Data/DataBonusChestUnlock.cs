/*
 * Window context data for unlocking a bonus chest: a callback to run on unlock, the reward and
 * whether a video is ready.
 */
using UIFrameWork.Model;

namespace View.Data
{
    public class DataBonusChestUnlock : BaseWindowContextData
    {
        public EventDelegate.Callback unlockCallback;
        // 回话数据
        public int reward;
        public bool videoIsReady;

        public DataBonusChestUnlock()
        {
        }
    }
}
