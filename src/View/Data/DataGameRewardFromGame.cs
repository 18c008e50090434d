/*
 * Window context data that passes a GameReward from a game to the window it opens.
 */
using Module.Game;
using UIFrameWork.Model;

namespace View.Data
{
    public class DataGameRewardFromGame : BaseWindowContextData
    {
        public GameReward GameRewardData;

        public DataGameRewardFromGame()
        {

        }
    }
}
