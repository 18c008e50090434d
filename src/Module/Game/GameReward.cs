using Module.User;

namespace Module.Game
{
    /// <summary>
    /// Filled from a game result. collected_star and star_count carry the day's star progress back
    /// to the caller.
    /// </summary>
    [System.Serializable]
    public class GameReward
    {
        /// <summary>
        /// reward
        /// </summary>
        public int reward;

        /// <summary>
        /// big win
        /// </summary>
        public bool is_big_win;

        /// <summary>
        /// curUser
        /// </summary>
        public UserInfo user;

        /// <summary>
        /// 收集的进度
        /// </summary>
        public int collected_star;

        /// <summary>
        /// 这一天需要收集多少星星
        /// </summary>
        public int star_count;


        /// <summary>
        /// the next game info 区分ai生成的
        /// </summary>
        public NextGameInfo next_game;

        /// <summary>
        /// no_more_next_game
        /// </summary>
        public bool no_more_next_game;
    }

    /// <summary>
    /// Empty subclass, so next_game carries every GameInfo field under its own type.
    /// </summary>
    [System.Serializable]
    public class NextGameInfo : GameInfo
    {
    }
}
