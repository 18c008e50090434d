/*
 * Window context data that passes a GameInfo from the map to the window it opens.
 */
using Module;
using UIFrameWork.Model;

namespace View.Data
{
    public class DataGameInfoFromMap : BaseWindowContextData
    {
        public GameInfo GameInfoData;

        public DataGameInfoFromMap()
        {
        }
    }
}
